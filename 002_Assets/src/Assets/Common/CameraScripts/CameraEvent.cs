/*
 * Bit-flag camera event kinds; each named event is its own bit, and All sets every bit.
 */
namespace Assets.Common.CameraScripts {
    public enum CameraEvent {
        None = 0,
        HiddenPush = 1 << 1,
        Push = 1 << 2,
        Swipe = 1 << 3,
        SizeChange = 1 << 4,
        FollowDragObject = 1 << 5,
        Tweaking = 1 << 6,
        All = ~0
    }
}
