// Stand-in for the Unity UI Extensions package (a host these machines lack). The chat code's
// data-source interfaces import UnityEngine.UI.Extensions and call nothing in it; this class
// only gives the namespace a member.
namespace UnityEngine.UI.Extensions
{
    public static class UIExtensionsInfo
    {
    }
}
