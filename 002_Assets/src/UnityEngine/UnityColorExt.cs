/*
 * Shared UI colour constants, plus helpers that build a Color from an RGBA hex string and turn a
 * colour grey.
 */
using System;
using UnityEngine;
using Assets.Entities;

namespace UnityEngine
{
    public static class UnityColorExt
    {
        public static readonly Color BlockedColor = Color.white.FromHex("ffffff88");

        public static readonly Color InactiveDialogTabBackgroundColor = Color.white.FromHex("dfc98d");
        public static readonly Color InactiveDialogTabTextColor = Color.white.FromHex("8e8b7a");

        public static readonly Color DialogActiveTabBackgroundColor = Color.white;
        public static readonly Color DialogActiveTabTextColor = Color.white.FromHex("4f2d17");

        public static readonly Color InProcessActionColor = Color.white.FromHex("FFC300FF");
        public static readonly Color ReadyActionColor = Color.white.FromHex("71A208FF");

        public static Color RGBtoBW(this Color color)
        {
            // A weighted sum that favours green; pure red (1,0,0) becomes grey 0.299, and alpha is
            // kept.
            var value = 0.299f * color.r + 0.587f * color.g + 0.114f * color.b;
            return new Color(value, value, value, color.a);
        }

        public static Color FromHex(this string hexRGBA)
        {
            // FromHex overwrites all four channels, so the starting colour does not matter.
            return default(Color).FromHex(hexRGBA);
        }

        public static Color FromHex(this Color color, string hexRGBA)
        {
            // Each missing pair defaults to 0xff. For example, "ff8000" gives r 1, g 128/255 ≈
            // 0.5, b 0 and a 1. A non-hex pair makes Convert throw.
            var r = hexRGBA.Length >= 2 ?  Convert.ToInt32(hexRGBA.Substring(0, 2), 16) : 0xff;
            var g = hexRGBA.Length >= 4 ? Convert.ToInt32(hexRGBA.Substring(2, 2), 16) : 0xff;
            var b = hexRGBA.Length >= 6 ? Convert.ToInt32(hexRGBA.Substring(4, 2), 16) : 0xff;
            var a = hexRGBA.Length >= 8 ? Convert.ToInt32(hexRGBA.Substring(6, 2), 16) : 0xff;

            color.r = r / (float)0xff;
            color.g = g / (float)0xff;
            color.b = b / (float)0xff;
            color.a = a / (float)0xff;
            return color;
        }
    }

}
