/*
 * A status model built only through Create, which hands the JSON object to the base class's Init.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Models.Impl
{
    internal class ELVONOStatusImpl : ELVONOStatus
    {
        private ELVONOStatusImpl()
        {
        }

        public static ELVONOStatusImpl Create(JSONClass dict)
        {
            ELVONOStatusImpl model = new ELVONOStatusImpl();
            model.Init(dict);
            return model;
        }
    }
}
