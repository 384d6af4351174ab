namespace Assets.Entities
{
    /// <summary>
    /// Состояния посаженного в грядку (BedItem.CurrentState): 0 - пусто или начало роста, 1 - растет, 2 - выросло
    /// </summary>
    public static class PlanterableState
    {
        public const int Empty = 0;
        public const int Ripe = 2;
    }
}
