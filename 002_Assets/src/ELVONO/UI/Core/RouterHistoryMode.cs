/*
 * Router history choice, pushState as 0 or replaceState as 1.
 */
namespace ELVONO.UI.Core
{
     public enum RouterHistoryMode
    {
        pushState,
        replaceState
    };
}
