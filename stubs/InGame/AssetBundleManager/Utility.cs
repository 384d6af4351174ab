// Stand-in for the Utility class of Unity's asset-bundle sample (a plug-in): the name of the
// platform folder that bundles are built for. The game's bundle table knows iOS, Android and
// Windows; every other platform loads the Windows bundles.
using UnityEngine;

namespace AssetBundles
{
    public static class Utility
    {
        public static string GetPlatformName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                default:
                    return "Windows";
            }
        }
    }
}
