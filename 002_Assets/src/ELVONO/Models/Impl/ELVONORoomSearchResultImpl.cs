/*
 * Turns a room search response into a list of ELVONOSearchedRoom objects and back. Init replaces
 * RoomSearchList with a new list and appends one ELVONOSearchedRoomImpl per element of the
 * roomSearchList array, in array order; ToJson serializes each room into a fresh array under the
 * same key.
 */
using System.Collections.Generic;
using ELVONO.Utils;
using ELVONO.FIZZJSON;
namespace ELVONO.Models.Impl
{
    internal class ELVONORoomSearchResultImpl : ELVONORoomSearchResult
    {
        private const string KEY_SEARCH_LIST = "roomSearchList";

        private ELVONORoomSearchResultImpl()
        {
        }

        public static ELVONORoomSearchResultImpl Create(JSONClass dict)
        {
            ELVONORoomSearchResultImpl model = new ELVONORoomSearchResultImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            RoomSearchList = new List<ELVONOSearchedRoom>();
            JSONArray jsonList = FIZZJSONParser.GetJSONArray(dict, KEY_SEARCH_LIST, ClassName);
            foreach (JSONNode obj in jsonList)
            {
                // AsObject views each array element as an object before it is handed to the
                // searched-room factory, which parses its fields.
                ELVONOSearchedRoomImpl searchedRoom = ELVONOSearchedRoomImpl.Create(obj.AsObject);
                RoomSearchList.Add(searchedRoom);
            }
        }

        /// <summary>
        /// Converts the current object to a JSON representation.
        /// </summary>
        /// <returns>the converted JsonObject</returns>
        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            JSONArray jsonList = new JSONArray();
            // A null list still produces an empty array under the key, so this key is written in
            // every case.
            if (RoomSearchList != null)
            {
                foreach (ELVONOSearchedRoom room in RoomSearchList)
                {
                    jsonList.Add(room.ToJson());
                }
            }
            result.Add(KEY_SEARCH_LIST, jsonList);
            return result;
        }
    }
}
