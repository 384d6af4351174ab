namespace Assets.Entities
{
    /// <summary>
    /// Names of the sounds the buy currency dialog plays through AudioEffectsController.PlaySound.
    /// </summary>
    public static class MusicType
    {
        public const string Click = AudioEffectsController.ButtonClick;
    }
}
