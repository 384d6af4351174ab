namespace Assets.Arch.Interop {
    /// <summary> Interface for animation behaviour controlling through scripted sequences </summary>
    public interface IScriptedVisualSequence {
        /// <summary> Blocking of input by this VisualType </summary>
        /// <param name="willBeBlocked"> Is input blocked or allowed </param>
        void SetScriptedInterfaceBlocking(object type, bool willBeBlocked);

        /// <summary> Request for scripted based animation </summary>
        /// <param name="type"> Type of animation </param>
        void SetScriptedSequence(object type);
    }
}
