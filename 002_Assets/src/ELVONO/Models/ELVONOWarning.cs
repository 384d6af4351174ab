/*
 * Base warning model that exposes a warning code and message, set by subclasses through protected
 * setters.
 */
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    public class ELVONOWarning : ELVONOObject
    {
        protected ELVONOWarning()
        {
        }

        /// <summary>
        /// The setter is protected, so only derived types such as the JSON-backed implementation
        /// can assign the code.
        /// </summary>
        public ELVONOWarningCode WarningCode { get; protected set; }

        public string WarningMessage { get; protected set; }

        public override string ToString()
        {
            return string.Format("[ELVONOWarning: WarningCode={0}, WarningMessage={1}]", WarningCode, WarningMessage);
        }
    }
}
