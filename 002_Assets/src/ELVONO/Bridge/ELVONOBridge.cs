/*
 * Turns JSON strings returned by the native side into model and error objects, and converts
 * strings to and from Base64. The static constructor starts ELVONOMainThreadExecutor before any
 * member of this class is first used. Instance forwards to the shared ELVONOBridgeImpl. Model
 * objects are built by reflection: the requested type's public Create method is called with the
 * parsed JSON node.
 */
using System;
using ELVONO.Models;
using ELVONO.Events;
using ELVONO.Utils;
using ELVONO.FIZZJSON;
using ELVONO.Bridge.Android;
using System.Reflection;

namespace ELVONO.Bridge
{
    static class ELVONOBridge
    {

        static ELVONOBridge()
        {
            ELVONOMainThreadExecutor.Init();
        }

        static internal ELVONOBridgeImpl Instance
        {
            get
            {
                return ELVONOBridgeImpl.Instance;
            }
        }

        /// <summary>
        /// Each output stays null when its string is null or empty, so one call can give a request,
        /// an error, both or neither. The request also stays null if requestType has no public
        /// Create method. Invoke gets a null target, so Create must be static, and its result must
        /// be an ELVONOObject or the cast throws.
        /// </summary>
        public static void ParseResult(string str1, string str2, Type requestType, out ELVONOObject elvonoRequest, out ELVONOError elvonoError)
        {
            elvonoError = null;
            elvonoRequest = null;
            if (!string.IsNullOrEmpty(str1))
            {
                var jsonRequest = FIZZJSONParser.MakeJSONClass(str1);
                MethodInfo mi = requestType.GetMethod("Create");
                if (mi != null)
                {
                    elvonoRequest = (ELVONOObject)mi.Invoke(null, new object[] { jsonRequest });
                }
            }
            
            if (!string.IsNullOrEmpty(str2))
            {
                var jsonError = FIZZJSONParser.MakeJSONClass(str2);
                elvonoError = ELVONO.Models.Impl.ELVONOErrorImpl.Create(jsonError);
            }            
        }


        public static void ParseErrorResult(string str1, out ELVONOError elvonoError)
        {
            elvonoError = null;

            if (!string.IsNullOrEmpty(str1))
            {
                var jsonError = FIZZJSONParser.MakeJSONClass(str1);
                elvonoError = ELVONO.Models.Impl.ELVONOErrorImpl.Create(jsonError);
            }
        }

        /// <summary>
        /// Takes the same reflective path as ParseResult but returns an untyped object, so the
        /// caller must cast it.
        /// </summary>
        public static void ParseModelResult(string str1, Type requestType, out object model)
        {
            model = null;
            if (!string.IsNullOrEmpty(str1))
            {
                var jsonRequest = FIZZJSONParser.MakeJSONClass(str1);
                MethodInfo mi = requestType.GetMethod("Create");
                if (mi != null)
                {
                    model = mi.Invoke(null, new object[] { jsonRequest });
                }
            }
        }

        /// <summary>
        /// Both this method and decodeFromBase64 use Encoding.Default, so a string only round-trips
        /// when both ends share that encoding. With an ASCII-compatible default, "abc" becomes
        /// "YWJj".
        /// </summary>
        public static String encodeToBase64(String str)
        {
            return Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(str));          
        }

        public static String decodeFromBase64(String str)
        {
            return System.Text.Encoding.Default.GetString(Convert.FromBase64String(str));
        }
    }
}
