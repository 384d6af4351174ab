namespace RPTest
{
    /// <summary>
    /// The smallest time element TimeUtils.FormatTime shows (the stall dialogs show a merchant's timer down to minutes).
    /// </summary>
    public enum ShowElementsForTime
    {
        Minutes
    }
}
