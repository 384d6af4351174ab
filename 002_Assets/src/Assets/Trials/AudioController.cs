namespace Assets.Trials
{
    /// <summary>
    /// Names of the sounds the stele and talk dialogs play through AudioEffectsController.PlaySound.
    /// </summary>
    public static class AudioController
    {
        public enum Sounds
        {
            Click
        }
    }
}
