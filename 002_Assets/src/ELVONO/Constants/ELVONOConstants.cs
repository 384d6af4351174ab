/*
 * Compile-time string constants for the SDK version and for an empty string.
 */
namespace ELVONO.Constants
{
    static class ELVONOConstants
    {
        public const string SDK_Version = "v0.5.14";
        public const string EMPTY_STRING = "";
    }    
}
