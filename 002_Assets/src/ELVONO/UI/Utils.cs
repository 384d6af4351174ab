/*
 * Helpers of the chat views: prefab and sprite loading from Resources, reading theme values, the
 * texts shown for room actions and times, and the chat's download folder.
 */
using System;
using System.Globalization;
using System.IO;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using UnityEngine;

namespace ELVONO.UI
{
    public static class Utils
    {
        private const string DOWNLOAD_DIRECTORY = "ELVONO";

        #region Resources

        /// <summary>
        /// The component T on the prefab at path under Resources, or null.
        /// </summary>
        public static T LoadPrefabs<T>(string path) where T : Component
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("ELVONO: prefab not found: " + path);
                return null;
            }
            return prefab.GetComponent<T>();
        }

        public static Sprite LoadSprite(string name)
        {
            return Resources.Load<Sprite>(name);
        }

        /// <summary>
        /// Folder for downloaded avatars and stickers; made on first use.
        /// </summary>
        public static string GetDownloadDirectoryPath()
        {
            string path = Path.Combine(Application.persistentDataPath, DOWNLOAD_DIRECTORY);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public static void CalcRectTransformDimensions(RectTransform rectTransform, ref Vector2 size)
        {
            if (rectTransform == null)
            {
                return;
            }
            size = new Vector2(rectTransform.rect.width, rectTransform.rect.height);
        }

        #endregion

        #region Theme values

        public static void ParseKey(JSONClass json, string key, out string value, string caller)
        {
            value = null;
            if (json != null && json.HasKey(key))
            {
                value = json[key].Value;
            }
        }

        public static void ParseKey(JSONClass json, string key, out int value, string caller)
        {
            value = 0;
            if (json != null && json.HasKey(key))
            {
                value = json[key].AsInt;
            }
        }

        /// <summary>
        /// Reads a colour written as "#RRGGBB" or "#RRGGBBAA"; white when the key is absent or
        /// unreadable.
        /// </summary>
        public static Color ParseColorFromJson(JSONClass json, string key)
        {
            Color color = Color.white;
            if (json == null || !json.HasKey(key))
            {
                return color;
            }
            string hex = json[key].Value;
            if (string.IsNullOrEmpty(hex))
            {
                return color;
            }
            hex = hex.TrimStart('#');
            uint rgba;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
            {
                Debug.LogWarning("ELVONO: unreadable colour " + key + ": " + json[key].Value);
                return color;
            }
            if (hex.Length == 6)
            {
                rgba = (rgba << 8) | 0xFF;
            }
            return new Color(((rgba >> 24) & 0xFF) / 255f, ((rgba >> 16) & 0xFF) / 255f, ((rgba >> 8) & 0xFF) / 255f, (rgba & 0xFF) / 255f);
        }

        #endregion

        #region Chat texts

        /// <summary>
        /// The same user always gets the same nick colour.
        /// </summary>
        public static Color GetUserNickColor(string userId)
        {
            if (string.IsNullOrEmpty(userId))
            {
                return Color.black;
            }
            int hash = 17;
            foreach (char c in userId)
            {
                hash = hash * 31 + c;
            }
            float hue = (hash & 0x7FFFFFFF) % 360 / 360f;
            return Color.HSVToRGB(hue, 0.7f, 0.7f);
        }

        /// <summary>
        /// The line a room list shows for the room's latest action.
        /// </summary>
        public static string GetActionToString(IFIZZAction action)
        {
            if (action == null)
            {
                return string.Empty;
            }
            IFIZZChatMessageAction message = action as IFIZZChatMessageAction;
            if (message != null)
            {
                return action.Nick + ": " + message.GetActiveMessage();
            }
            return action.Nick;
        }

        /// <summary>
        /// Today's actions show the time of day, older ones the date. The stamp is in
        /// milliseconds since 1970 (UTC).
        /// </summary>
        public static string GetFormattedTimeForUnixTimeStamp(string unixTimeStamp, bool showTime, bool showDate)
        {
            long milliseconds;
            if (string.IsNullOrEmpty(unixTimeStamp) || !long.TryParse(unixTimeStamp, out milliseconds))
            {
                return string.Empty;
            }
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds).ToLocalTime();
            if (showTime && (!showDate || time.Date == DateTime.Now.Date))
            {
                return time.ToString("HH:mm");
            }
            return showDate ? time.ToString("dd.MM.yy") : string.Empty;
        }

        public static string GetOneToOneRoomOtherUserId(ELVONORoom room)
        {
            if (room == null)
            {
                return null;
            }
            return FIZZSDK.GetPrivateChatRoomPartnerUserId(room);
        }

        /// <summary>
        /// The local user's status in a room found by search: the room's own when the user
        /// already has it, otherwise none.
        /// </summary>
        public static ELVONORoomUserStatus GetUserStatusForSearchedRoom(ELVONOSearchedRoom searchedRoom)
        {
            if (searchedRoom == null)
            {
                return ELVONORoomUserStatus.RoomUserStatusNotFound;
            }
            ELVONORoom room = FIZZSDK.GetRoom(searchedRoom.RoomId);
            return room != null ? room.UserStatus : ELVONORoomUserStatus.RoomUserStatusNotFound;
        }

        #endregion
    }
}
