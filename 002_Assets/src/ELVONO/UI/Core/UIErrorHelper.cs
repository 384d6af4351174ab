/*
 * Tells the errors every chat request can meet (no answer, no connection, maintenance, an outdated version) from
 * the errors a single request has, and gives the text shown for them.
 */
using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.UI.Core
{
    public static class UIErrorHelper
    {
        public static bool IsAnyGeneralArror(ELVONOError error)
        {
            if (error == null)
            {
                return false;
            }
            switch (error.ErrorCode)
            {
                case ELVONOErrorCode.ErrorCodeNoAck:
                case ELVONOErrorCode.ErrorCodeConnectionTimeout:
                case ELVONOErrorCode.ErrorConnectionFailure:
                case ELVONOErrorCode.ErrorCodeServerMaintenance:
                case ELVONOErrorCode.ErrorCodeDiscontinuedApiVersion:
                case ELVONOErrorCode.ErrorCodeUnKnown:
                    return true;
                default:
                    return false;
            }
        }

        public static string ParseGeneralError(ELVONOError error)
        {
            if (error == null)
            {
                return string.Empty;
            }
            return Registry.localization.GetText("ELVONOErrorCode_" + error.ErrorCode);
        }
    }
}
