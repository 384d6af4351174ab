/*
 * Builds a sticker model from a JSON object: Create makes an instance and runs Init, which reads
 * the id, name, position and three string lists (tags, HD image entries, SD image entries) into
 * private fields exposed through read-only properties. Each list is fetched as a JSON array and
 * converted to a List<string> by FIZZJSONParser. Errors inside the try are logged rather than
 * thrown, so Create then returns a partly filled object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ELVONO;
using ELVONO.Utils;
using ELVONO.Models;
using ELVONO.FIZZJSON;


namespace ELVONO.Models
{
	public class ELVONOStickerImpl : ELVONOObject, IFIZZSticker 
	{
		protected static string STICKER_ID_KEY = "stickerId";
		protected static string STICKER_NAME_KEY = "name";
        protected static string STICKER_POSITION_KEY = "position";
		protected static string STICKER_TAGS_KEY = "tags";
		protected static string STICKER_HD_MUGSHOT_KEY = "hdImages";
		protected static string STICKER_SD_MUGSHOT_KEY = "sdImages";

		private string stickerId;
		private string name;
        private int position;
		private List<string> tags;
		private List<string> hDImages;
		private List<string> sDImages;

		/// <summary>
		/// This constructor is public, so a sticker can also be made without Init; its fields then
		/// stay null or 0.
		/// </summary>
		public ELVONOStickerImpl(){}

		public string StickerId 
		{
			get { return stickerId; }
		}

		public string Name
		{
			get { return name; }
		}

        public int Postion
        {
            get { return position; }
        }

		public List<string> Tags
		{
			get { return tags; }
		}

		public List<string> HDImages
		{
			get { return hDImages; }
		}

		public List<string> SDImages
		{
			get { return sDImages; }
		}

        /// <summary>
        /// Create is the normal entry point; it runs Init before returning, so the getters reflect
        /// the dictionary.
        /// </summary>
        public static ELVONOStickerImpl Create(JSONClass dict)
        {
            ELVONOStickerImpl sticker = new ELVONOStickerImpl();
            sticker.Init(dict);
            return sticker;
        }
        
        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            try
            {
                stickerId = FIZZJSONParser.GetString (dict, STICKER_ID_KEY, ClassName);
                name = FIZZJSONParser.GetString (dict, STICKER_NAME_KEY, ClassName);
                position = FIZZJSONParser.GetInt(dict, STICKER_POSITION_KEY, ClassName);

                var jsonTags = FIZZJSONParser.GetJSONArray(dict, STICKER_TAGS_KEY, ClassName);
                tags = FIZZJSONParser.ConvertJsonArrayToStringArrayList(jsonTags);

                var jsonHDMugshots = FIZZJSONParser.GetJSONArray(dict, STICKER_HD_MUGSHOT_KEY, ClassName);
                hDImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(jsonHDMugshots);

                // The same local is reused for the SD array; from here on it holds the sdImages
                // array, not the HD one.
                jsonHDMugshots = FIZZJSONParser.GetJSONArray(dict, STICKER_SD_MUGSHOT_KEY, ClassName);
                sDImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(jsonHDMugshots);
            }
            catch (Exception e)
            {
                ELVONOLogger.E (e);
            }
        }
	}
}
