/*
 * Models an action in which a user rejects a room invite. It adds no fields, so parsing and
 * serialising are handled entirely by the base action. Create is the only constructor path.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOUserRejectedInviteActionImpl : ELVONOActionImpl, IFIZZUserRejectedInviteAction
    {
        ELVONOUserRejectedInviteActionImpl() {}

        public static ELVONOUserRejectedInviteActionImpl Create(JSONClass dict)
        {
            ELVONOUserRejectedInviteActionImpl result = new ELVONOUserRejectedInviteActionImpl();
            result.Init(dict);
            return result;
        }

        /// <summary>
        /// Only the base fields are read, because the action type alone carries the meaning.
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
