/*
 * Server-generated action: a user cancels a join request. The room and the user are the base action's.
 */
namespace ELVONO.Actions
{
    public interface IFIZZUserCanceledRequestAction : IFIZZAction
    {
    }
}
