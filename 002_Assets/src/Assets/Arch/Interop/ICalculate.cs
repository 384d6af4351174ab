namespace Assets.Arch.Interop {
    /// <summary> For recalculation of data </summary>
    public interface ICalculate {
        /// <summary> Recalculation of data </summary>
        void CalculateData();
    }
}
