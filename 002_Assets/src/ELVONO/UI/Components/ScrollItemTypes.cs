/*
 * Row kinds of the requests list: the two section titles, received and sent request cells.
 */
namespace ELVONO.UI.Components
{
    public enum ScrollItemTypes
    {
        NONE,
        TITLE_1,
        TITLE_2,
        RECEIVED_CELL,
        SENT_CELL
    }
}
