/*
 * Flag mask of allowed character events; All sets every bit.
 */
namespace Assets.Entities {
    public enum CharacterEventPermission {
        None = 0,
        Push = 1 << 1,
        All = ~0
    }
}
