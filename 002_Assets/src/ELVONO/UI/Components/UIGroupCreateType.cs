/*
 * The group types of the create-group dropdown, in the dropdown's order.
 */
namespace ELVONO.UI.Components
{
    public enum UIGroupCreateType
    {
        GROUP_CREATE_TYPE_PUBLIC,
        GROUP_CREATE_TYPE_PRIVATE_CLOSED,
        GROUP_CREATE_TYPE_PRIVATE_INVITE,
        GROUP_CREATE_TYPE_SECRET
    }
}
