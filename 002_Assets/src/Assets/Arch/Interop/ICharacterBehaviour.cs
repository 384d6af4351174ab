namespace Assets.Arch.Interop {
    /// <summary> Interface for character behaviour controlling through scripts </summary>
    public interface ICharacterBehaviour {
        /// <summary> Run the behaviour </summary>
        /// <param name="data"> Data for behaviour </param>
        void Execute(object data);

        /// <summary> Stop the current behaviour </summary>
        void Break();
    }
}
