/*
 * Replaces known placeholders in text with live values.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;

namespace System.Collections.Generic
{
    public static class SharpStringExtentinons
    {
        /// <summary>
        /// Each factory runs on every format call, so the current nickname is used.
        /// </summary>
        public static KeyValuePair<string, Func<string>>[] SpecialArgs =
        {
            new KeyValuePair<string, Func<string>>("{username}", ()=>Toolbox.Instance.PlayerObserverData.PlayerData.Nickname)
        };

        /// <summary>
        /// Example: with nickname N, "Hi {username}!" becomes "Hi N!", and every occurrence is
        /// replaced.
        /// </summary>
        public static string FormatSpecialArgs(this string stringWithParameters)
        {
            string s = stringWithParameters;
            for (int i = 0; i < SpecialArgs.Length; i++)
            {
                var  pair = SpecialArgs[i];
                s = s.Replace(pair.Key, pair.Value());
            }
            return s;
        }
    }
}
