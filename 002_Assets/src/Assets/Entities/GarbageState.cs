namespace Assets.Entities
{
    /// <summary>
    /// Состояния мусора (GarbageItem.CurrentState): 0 - лежит, 1 - горит, 2 - сгорел, осталась зола
    /// </summary>
    public static class GarbageState
    {
        public const int TextOnly = 0;
        public const int Burning = 1;
        public const int BurnedDown = 2;
    }
}
