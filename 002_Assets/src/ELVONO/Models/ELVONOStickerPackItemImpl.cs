/*
 * Holds one sticker pack item that is built from a JSON object and then read through get-only
 * properties. Create makes the instance, and Init runs the base item parsing first and then fills
 * the pack's name, description, zip URLs, sticker count and two lists of title images. The values
 * are set once during Init and are not changed after that.
 */
using System;
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models
{
    public class ELVONOStickerPackItemImpl : ELVONOItemImpl, IFIZZStickerPackItem, IFIZZItem, IFIZZObject
    {
        protected static string STICKER_PACK_NAME_KEY = "name";
        protected static string STICKER_PACK_DESCRIPTION_KEY = "description";
        protected static string STICKER_PACK_HD_MUGSHOT_KEY = "hdTitleImages";
        protected static string STICKER_PACK_SD_MUGSHOT_KEY = "sdTitleImages";
        protected static string STICKER_PACK_HD_ZIP_KEY = "hdZipUrl";
        protected static string STICKER_PACK_SD_ZIP_KEY = "sdZipUrl";
        protected static string STICKER_PACK_STICKER_COUNT_KEY = "stickerCount";

        private string _name;
        private string _description;
        private List<string> _hdTitleImages;
        private List<string> _sdTitleImages;
        private string _hdZipUrl;
        private string _sdZipUrl;
        private int _stickersCount;

        /// <summary>
        /// The constructor is private, so Create is the only way to get an instance, and each
        /// instance has been through Init.
        /// </summary>
        private ELVONOStickerPackItemImpl()
        {
        }

        public string Name => _name;

        public string Description => _description;

        public List<string> HDTitleImages => _hdTitleImages;

        public List<string> SDTitleImages => _sdTitleImages;

        public string HDZipUrl => _hdZipUrl;

        public string getSDZipUrl => _sdZipUrl;

        public int StickerCount => _stickersCount;

        public static ELVONOStickerPackItemImpl Create(JSONClass dict)
        {
            var item = new ELVONOStickerPackItemImpl();
            item.Init(dict);
            return item;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            // Any exception thrown while reading a field is logged and swallowed. Fields read
            // before the failure keep their values, later fields stay at their defaults (null or
            // 0), and Create still returns the partly filled item.
            try
            {
                _name = FIZZJSONParser.GetString(dict, STICKER_PACK_NAME_KEY, ClassName);
                _description = FIZZJSONParser.GetString(dict, STICKER_PACK_DESCRIPTION_KEY, ClassName);
                _hdZipUrl = FIZZJSONParser.GetString(dict, STICKER_PACK_HD_ZIP_KEY, ClassName);
                _sdZipUrl = FIZZJSONParser.GetString(dict, STICKER_PACK_SD_ZIP_KEY, ClassName);
                _stickersCount = FIZZJSONParser.GetInt(dict, STICKER_PACK_STICKER_COUNT_KEY, ClassName);

                // The HD and SD title image arrays are read the same way, in that order. The local
                // variable is reused for the second read, so each list comes only from its own
                // key.
                JSONArray array = FIZZJSONParser.GetJSONArray(dict, STICKER_PACK_HD_MUGSHOT_KEY, ClassName);
                _hdTitleImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(array);
                array = FIZZJSONParser.GetJSONArray(dict, STICKER_PACK_SD_MUGSHOT_KEY, ClassName);
                _sdTitleImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(array);
            }
            catch (Exception exception)
            {
                ELVONOLogger.E(exception);
            }
        }
    }

}
