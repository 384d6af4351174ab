/*
 * Game time in whole Unix seconds, shifted by the difference to the server's clock that the login
 * answer gives, and its text form for timers ("1h 20m", "00:12:30", "3d").
 */
using System;
using System.Collections.Generic;

namespace Assets.Common
{
    public static class TimeUtils
    {
        public enum Division
        {
            Second,
            Minute,
            Hour,
            Day
        }

        private static readonly DateTime _unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly int[] _partLengths = { 86400, 3600, 60, 1 };
        private static readonly string[] _partUnits = { "d", "h", "m", "s" };

        private static int _serverDeltaTime;

        public static void SetServerDeltaTime(int serverTime)
        {
            _serverDeltaTime = serverTime - LocalNowTime();
        }

        public static int CalculateNowTime()
        {
            return LocalNowTime() + _serverDeltaTime;
        }

        public static int CalculateTimeToFinish(int startTime, int duration)
        {
            return Math.Max(startTime + duration - CalculateNowTime(), 0);
        }

        /// <summary>
        /// Negative for a moment in the past: callers negate it to show how long ago it was.
        /// </summary>
        public static int CalculateTimeWentFrom(int timeStamp)
        {
            return timeStamp - CalculateNowTime();
        }

        public static string FormatCurrentTimeTechnical()
        {
            return _unixEpoch.AddSeconds(CalculateNowTime()).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// With units, writes the given number of parts from the largest non-zero one ("1h 20m").
        /// Without units, writes that many zero-padded parts ending at seconds ("00:12:30").
        /// </summary>
        public static string FormatTime(int timeInSeconds, int numberOfParts = 2, bool isWithUnits = true, string separator = " ")
        {
            timeInSeconds = Math.Max(timeInSeconds, 0);
            numberOfParts = Math.Max(1, Math.Min(numberOfParts, _partLengths.Length));

            var parts = new List<string>();
            if (isWithUnits)
            {
                var first = 0;
                while (first < _partLengths.Length - 1 && timeInSeconds < _partLengths[first])
                {
                    first++;
                }

                for (int i = first; i < _partLengths.Length && parts.Count < numberOfParts; i++)
                {
                    parts.Add(PartValue(timeInSeconds, i) + _partUnits[i]);
                }
            }
            else
            {
                for (int i = _partLengths.Length - numberOfParts; i < _partLengths.Length; i++)
                {
                    var value = i == _partLengths.Length - numberOfParts ? timeInSeconds / _partLengths[i] : PartValue(timeInSeconds, i);
                    parts.Add(value.ToString("00"));
                }
            }

            return string.Join(separator, parts.ToArray());
        }

        /// <summary>
        /// Writes every part from the largest non-zero one down to the given smallest part
        /// ("2h 5m" for Minutes).
        /// </summary>
        public static string FormatTime(int timeInSeconds, RPTest.ShowElementsForTime smallestPart, bool isWithUnits = true, string separator = " ")
        {
            timeInSeconds = Math.Max(timeInSeconds, 0);
            var last = _partLengths.Length - 1;
            switch (smallestPart)
            {
                case RPTest.ShowElementsForTime.Minutes:
                    last = 2;
                    break;
            }

            var first = 0;
            while (first < last && timeInSeconds < _partLengths[first])
            {
                first++;
            }

            var parts = new List<string>();
            for (int i = first; i <= last; i++)
            {
                var value = PartValue(timeInSeconds, i);
                parts.Add(isWithUnits ? value + _partUnits[i] : value.ToString("00"));
            }

            return string.Join(separator, parts.ToArray());
        }

        /// <summary>
        /// Writes the time in its largest whole unit, not above the given one ("3d", "5h").
        /// </summary>
        public static string FormatTime(int timeInSeconds, Division largestUnit, bool isWithUnits = true)
        {
            timeInSeconds = Math.Max(timeInSeconds, 0);
            var index = _partLengths.Length - 1 - (int)largestUnit;
            while (index < _partLengths.Length - 1 && timeInSeconds < _partLengths[index])
            {
                index++;
            }

            var value = timeInSeconds / _partLengths[index];
            return isWithUnits ? value + _partUnits[index] : value.ToString();
        }

        private static int PartValue(int timeInSeconds, int partIndex)
        {
            var value = timeInSeconds / _partLengths[partIndex];
            return partIndex == 0 ? value : value % (_partLengths[partIndex - 1] / _partLengths[partIndex]);
        }

        private static int LocalNowTime()
        {
            return (int)(DateTime.UtcNow - _unixEpoch).TotalSeconds;
        }
    }
}
