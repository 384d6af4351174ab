/*
 * Server-generated action: a user rejects a room invite. The room and the user are the base action's.
 */
namespace ELVONO.Actions
{
    public interface IFIZZUserRejectedInviteAction : IFIZZAction
    {
    }
}
