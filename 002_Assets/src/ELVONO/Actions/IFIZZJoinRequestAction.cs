/*
 * Server-generated action: a user asks to join a room. The room and the user are the base action's.
 */
namespace ELVONO.Actions
{
    public interface IFIZZJoinRequestAction : IFIZZAction
    {
    }
}
