/*
 * Error model that holds a code and a message; ToString puts both on one line, which is handy for
 * logs.
 */
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    public abstract class ELVONOError : ELVONOObject
    {
        protected ELVONOError()
        {
        }

        public ELVONOErrorCode ErrorCode { get; protected set; }

        public string ErrorMessage { get; protected set; }

        public override string ToString()
        {
            // The enum code appears by its name, e.g. ErrorCode=SomeName.
            return string.Format("[ELVONOError: ErrorCode={0}, ErrorMessage={1}]", ErrorCode, ErrorMessage);
        }
    }
}
