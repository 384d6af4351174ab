namespace Assets.Arch.Events {
    /// <summary> Types of events for subscribers </summary>
    public enum InputSourceEvent {
        /// <summary> Empty event </summary>
        None = 0,
        /// <summary> Single touch event </summary>
        Push = 1 << 0,
        /// <summary> Event for swipe </summary>
        Swipe = 1 << 1,
        /// <summary> Event for long touch </summary>
        LongPush = 1 << 2,
        /// <summary> Small touch event </summary>
        SmallPush = 1 << 3,
        /// <summary> Screen resize event </summary>
        SizeChange = 1 << 4,
        /// <summary> Hidden touch event </summary>
        HiddenPush = 1 << 5,
        /// <summary> All events </summary>
        All = ~0

    }
}
