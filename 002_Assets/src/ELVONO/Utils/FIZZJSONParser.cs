/*
 * Reads typed values out of parsed JSON objects, converts between JSON arrays and lists, and turns
 * JSON into sticker and action objects. Each Get method looks up one key and returns the type's
 * default (null, 0 or false) when the key is absent or reading it throws. Because of that, callers
 * cannot tell a missing key from a stored default, and the caller name is used only in the error
 * log. The Make methods parse raw text in the same way, logging failures and returning null.
 * CreateStickers and CreateELVONOAction build on these to turn server JSON into model objects.
 */
using System;
using System.Collections.Generic;
using ELVONO;
using ELVONO.Actions;
using ELVONO.Actions.Impl;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using UnityEngine;

namespace ELVONO.Utils
{
	internal class FIZZJSONParser
	{
		public FIZZJSONParser ()
		{

		}

		/// <summary>
		/// A null data object throws inside the try block, so it is logged and the default is
		/// returned instead of the exception reaching the caller. Each failure is logged three
		/// times: as a message, as the exception and as its stack trace.
		/// </summary>
		public static string GetString(JSONClass data, string keyToParse, string caller) {
			string value = null;
			try {
				if (data.HasKey(keyToParse)) {
					value = data[keyToParse].Value;
				}
			} catch ( Exception e ) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		public static int GetInt(JSONClass data, string keyToParse, string caller) {
			int value = 0;
			try {
				if (data.HasKey(keyToParse)) {
					value = data[keyToParse].AsInt;
				}
			} catch (Exception e) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		public static long GetLong(JSONClass data, string keyToParse, string caller) {
			long value = 0;
			try {
				if (data.HasKey(keyToParse)) {
					// The number is read as a double and then cast, which drops any fraction
					// toward zero (12.9 becomes 12, -3.7 becomes -3) and loses exactness for
					// integers beyond 2^53.
					value = (long)data[keyToParse].AsDouble;
				}
			} catch (Exception e) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		public static float GetFloat(JSONClass data, string keyToParse, string caller) {
			float value = 0;
			try {
				if (data.HasKey(keyToParse)) {
					value = data[keyToParse].AsFloat;
				}
			} catch (Exception e) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		public static double GetDouble(JSONClass data, string keyToParse, string caller) {
			double value = 0;
			try {
				if (data.HasKey(keyToParse)) {
					value = data[keyToParse].AsDouble;
				}
			} catch (Exception e) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		public static bool GetBool(JSONClass data, string keyToParse, string caller) {
			bool value = false;
			try {
				if (data.HasKey(keyToParse)) {
					value = data[keyToParse].AsBool;
				}
			} catch (Exception e) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		/// <summary>
		/// A null result means the key is absent or reading it failed, so chaining further Get
		/// calls on it just yields defaults after a logged error.
		/// </summary>
		public static JSONClass GetJSONClass(JSONClass data, string keyToParse, string caller) {
			JSONClass value = null;
			try {
				if (data.HasKey(keyToParse)) {
					value = data[keyToParse].AsObject;
				}
			} catch (Exception e) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		public static JSONArray GetJSONArray(JSONClass data, string keyToParse, string caller) {
			JSONArray value = null;
			try {
				if (data.HasKey(keyToParse)) {
					value = data[keyToParse].AsArray;
				}
			} catch (Exception e) {
				ELVONOLogger.E("ELVONOUtil: ParseKey: caller = " + caller + " KeyToParse = " + keyToParse + " Exception = " + e.ToString());
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return value;
		}

		/// <summary>
		/// Null or empty text yields null without parsing; otherwise the parsed root is read as an
		/// object.
		/// </summary>
		public static JSONClass MakeJSONClass(string jsonString) {
			JSONClass obj = null;
			try {
				if (jsonString != null && jsonString != string.Empty) {
					obj = JSON.Parse(jsonString).AsObject;
				}
			}
			catch (Exception e)
			{
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return obj;
		}

		/// <summary>
		/// Unlike MakeJSONClass, only null is skipped, so an empty string still reaches JSON.Parse,
		/// and the root node is returned whatever its kind.
		/// </summary>
		public static JSONNode MakeJSONNode(string jsonString) {
			JSONNode obj = null;
			try {
				if (jsonString != null) {
					obj = JSON.Parse(jsonString);
				}
			}
			catch (Exception e)
			{
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return obj;
		}

		/// <summary>
		/// Same guards as MakeJSONClass, but the root is read as an array; CreateStickers relies on
		/// the null result for empty or bad input.
		/// </summary>
		public static JSONArray MakeJSONArray(string jsonString) {
			JSONArray arr = null;
			try {
				if (jsonString != null && jsonString != string.Empty) {
					arr = JSON.Parse(jsonString).AsArray;
				}
			}
			catch (Exception e)
			{
				ELVONOLogger.E(e);
				ELVONOLogger.E(e.StackTrace);
			}
			return arr;
		}

		/// <summary>
		/// A null array gives an empty list, never null, and each element contributes its Value
		/// string in array order.
		/// </summary>
		public static List<string> ConvertJsonArrayToStringArrayList(JSONArray jsonArray) {

            List<string> strings = new List<string>();
			if( jsonArray != null) {
			    foreach (JSONNode node in jsonArray) {
					strings.Add(node.Value);
				}
			}

			return strings;
		}

        /// <summary>
        /// Same shape as the string version but reads each element with AsInt; a null array gives
        /// an empty list.
        /// </summary>
        public static List<int> ConvertJsonArrayToIntArrayList(JSONArray jsonArray) {

            List<int> ints = new List<int>();
            if( jsonArray != null) {
                foreach (JSONNode node in jsonArray) {
                    ints.Add(node.AsInt);
                }
            }

            return ints;
        }

		public static JSONArray ConvertStringListToJsonArray(List<string> stringArray) {

            JSONArray array = new JSONArray();
			if( stringArray != null) {
				foreach (string element in stringArray) {
					array.Add(element);
				}
			}

			return array;
		}

		/// <summary>
		/// Each int is wrapped in a JSONData node before it is added, and a null list yields an
		/// empty array rather than null.
		/// </summary>
		public static JSONArray ConvertIntListToJsonArray(List<int> intArray) {

            JSONArray array = new JSONArray();
			if( intArray != null) {
				foreach (int element in intArray) {
					array.Add(new JSONData(element));
				}
			}

			return array;
		}

		/// <summary>
		/// Null, empty or unparsable text gives an empty list. Otherwise every array element is
		/// read as an object and passed to ELVONOStickerImpl.Create, and the results are added in
		/// array order.
		/// </summary>
		public static List<IFIZZSticker> CreateStickers(string stickers) {
			JSONArray arr = MakeJSONArray (stickers);
			List<IFIZZSticker> stickerList = new List<IFIZZSticker>();
			if (arr != null) {
				foreach (JSONNode obj in arr) {
					ELVONOStickerImpl s = ELVONOStickerImpl.Create(obj.AsObject);
					stickerList.Add(s);
				}
			}
			return stickerList;
		}

		/// <summary>
		/// Picks the concrete action class from the type that ELVONOActionImpl.GetActionType reads
		/// out of the dictionary, then lets that class build itself from the same dictionary.
		/// </summary>
		static public IFIZZAction CreateELVONOAction(JSONClass dict)
		{
			IFIZZAction action = null;

			// A null dictionary returns null before the type lookup runs.
			if (dict == null)
			{
				return action;
			}

			switch (ELVONOActionImpl.GetActionType(dict))
			{
			case ELVONOActionType.ActionChatMessage:
				action = ELVONOChatMessageActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionKickUser:
				action = ELVONOKickUserActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionLeaveRoom:
				action = ELVONOLeaveRoomActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionJoinRoomServerGenerated:
				action = ELVONOJoinRoomActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionRoomInvite:
				action = ELVONORoomInviteActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionRoomSettings:
				action = ELVONORoomSettingsActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionCancelRoomInvite:
				action = ELVONOCancelRoomInviteActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionCustom:
				action = ELVONOCustomActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionSticker:
				action = ELVONOStickerActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionUserCanceledRequestServerGenerated:
				action = ELVONOUserCanceledRequestActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionUserRejectedInviteServerGenerated:
				action = ELVONOUserRejectedInviteActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionAdminRejectedRequestServerGenerated:
				action = ELVONOAdminRejectedRequestActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionAppKickedUserServerGenerated:
				action = ELVONOAppKickedUserActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionAppRemovedUserServerGenerated:
				action = ELVONOAppRemovedUserActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionJoinRequestServerGenerated:
				action = ELVONOJoinRequestActionImpl.Create(dict);
				break;
			case ELVONOActionType.ActionUpdateProfileServerGenerated:
				action = ELVONOUpdateProfileActionImpl.Create(dict);
				break;
			// A type with no case here leaves action null, so callers must handle a null result as
			// well as a null input.
			default:
				break;
			}

			return action;
		}
	}
}
