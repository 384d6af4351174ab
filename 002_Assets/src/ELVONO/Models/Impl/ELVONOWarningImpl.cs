/*
 * JSON-backed warning. Create builds it through Init, which reads the numeric code and the
 * message, and ToJson writes both back under the same keys after the base fields.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOWarningImpl : ELVONOWarning
    {
        private const string KEY_WRANING_CODE = "warningCode";
        private const string KEY_WRANING_MSG = "warningMessage";

        private ELVONOWarningImpl()
        {
        }

        public static ELVONOWarningImpl Create(JSONClass dict)
        {
            ELVONOWarningImpl warning = new ELVONOWarningImpl();
            warning.Init(dict);
            return warning;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // The integer is cast straight to the enum with no range check. A code the enum does
            // not define keeps its raw numeric value.
            WarningCode = (ELVONOWarningCode)FIZZJSONParser.GetInt(dict, KEY_WRANING_CODE, ClassName);
            WarningMessage = FIZZJSONParser.GetString(dict, KEY_WRANING_MSG, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();

            // The code is written back as an int, which matches how Init reads it, so a round trip
            // keeps the same number.
            dict.Add(KEY_WRANING_CODE, new JSONData((int)WarningCode));
            dict.Add(KEY_WRANING_MSG, WarningMessage);

            return dict;
        }
    }
}
