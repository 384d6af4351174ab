namespace Assets.Entities {
    public enum TooltipModule {
        None = 0,
        // Simple element
        Title = 1 << 1,
        // Text field
        Text = 1 << 2,
        // Start recipe for elements
        Recipe = 1 << 3,
        Timer = 1 << 4,
        Image = 1 << 5,

        All = ~0
    }
}
