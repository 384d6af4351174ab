/*
 * Builds error models either from a JSON object or from a code alone. The JSON path goes through
 * Init, which lets the base class read first. It then reads the code as an integer cast to
 * ELVONOErrorCode, and the message as a string. ToJson writes both back under the same keys, with
 * the code as an integer.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOErrorImpl : ELVONOError
    {
        private const string KEY_ERROR_CODE = "errorCode";
        private const string KEY_ERROR_MSG = "errorMessage";

        private ELVONOErrorImpl()
        {
        }

        public static ELVONOErrorImpl Create(JSONClass dict)
        {
            ELVONOErrorImpl error = new ELVONOErrorImpl();
            error.Init(dict);
            return error;
        }

        /// <summary>
        /// An error raised on this side, with no native object behind it.
        /// </summary>
        public static ELVONOErrorImpl Create(ELVONOErrorCode errorCode)
        {
            ELVONOErrorImpl error = new ELVONOErrorImpl();
            error.ErrorCode = errorCode;
            // With no message from JSON, the enum member's name becomes the message; a code with
            // no named member gives its number as text.
            error.ErrorMessage = errorCode.ToString();
            return error;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            ErrorCode = (ELVONOErrorCode)FIZZJSONParser.GetInt(dict, KEY_ERROR_CODE, ClassName);
            ErrorMessage = FIZZJSONParser.GetString(dict, KEY_ERROR_MSG, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            dict.Add(KEY_ERROR_CODE, new JSONData((int)ErrorCode));
            dict.Add(KEY_ERROR_MSG, ErrorMessage);
            return dict;
        }
    }
}
