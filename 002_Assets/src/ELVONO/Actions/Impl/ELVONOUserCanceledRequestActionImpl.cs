/*
 * Models an action in which a user cancels a request. It adds no fields of its own, so Init and
 * ToJson only pass through to the base action. Create remains the single way to build one.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOUserCanceledRequestActionImpl : ELVONOActionImpl, IFIZZUserCanceledRequestAction
    {
        ELVONOUserCanceledRequestActionImpl() {}

        public static ELVONOUserCanceledRequestActionImpl Create(JSONClass dict)
        {
            ELVONOUserCanceledRequestActionImpl result = new ELVONOUserCanceledRequestActionImpl();
            result.Init(dict);
            return result;
        }

        /// <summary>
        /// Nothing beyond the base fields is read, because the action type alone carries the
        /// meaning.
        /// </summary>
        protected override void Init(JSONClass dict)
        {
            base.Init (dict);
           
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            return json;
        }
        
    }
}
