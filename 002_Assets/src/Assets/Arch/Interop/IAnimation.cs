namespace Assets.Arch.Interop {
    /// <summary> Interface for visual animation control </summary>
    public interface IAnimation {
        /// <summary> Change the current animation to drawable </summary>
        void SwitchAnimation(string animationName);

        /// <summary> Start the current animation </summary>
        void PlayActiveAnimation();

        /// <summary> Stop the current animation </summary>
        void StopActiveAnimation();
    }
}
