/*
 * Models the server-generated action for a user asking to join a room. It adds no fields, so Init and ToJson are the base action's.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOJoinRequestActionImpl : ELVONOActionImpl, IFIZZJoinRequestAction
    {
        ELVONOJoinRequestActionImpl() {}

        public static ELVONOJoinRequestActionImpl Create(JSONClass dict)
        {
            ELVONOJoinRequestActionImpl result = new ELVONOJoinRequestActionImpl();
            result.Init(dict);
            return result;
        }
    }
}
