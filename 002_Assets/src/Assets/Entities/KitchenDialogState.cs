namespace Assets.Entities {
    /// <summary> States for dialog windows in kitchen </summary>
    public enum KitchenDialogState {
        RECIPE_OF_THE_DAY,
        EXPERIMENTAL,
        COOK_BOOK,
        FRIEND
    }
}
