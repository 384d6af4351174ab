namespace Assets.Arch.Interop {
    /// <summary> For recalculation of Container data </summary>
    public interface IItemsCalculate {
        /// <summary> Recalculation of data for Container </summary>
        void CalculateItemsData();
    }
}
