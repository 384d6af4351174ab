/*
 * Language model that names one chat language by its enum value.
 */
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    public abstract class ELVONOLanguage : ELVONOObject
    {
        protected ELVONOLanguage()
        {
        }

        public ELVONOChatLanguage LangType { get; protected set; }
    }
}
