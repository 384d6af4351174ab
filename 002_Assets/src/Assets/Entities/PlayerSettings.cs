/*
 * Declares an empty player settings class with no state or behaviour.
 */
namespace Assets.Entities
{
    public class PlayerSettings
    {
        public PlayerSettings()
        {
        }
    }
}
