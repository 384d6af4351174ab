/*
 * Keyboard kinds for touch-screen text input, numbered 0 to 8 in declaration order.
 */
namespace ELVONO.UI.Bridge
{

    public enum ELVONOTouchScreenKeyboardType
    {
        Default,
        ASCIICapable,
        NumbersAndPunctuation,
        URL,
        NumberPad,
        PhonePad,
        NamePhonePad,
        EmailAddress,
        NintendoNetworkAccount
    }
}
