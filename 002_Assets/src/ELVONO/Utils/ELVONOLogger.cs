/*
 * Filters messages by one static level and writes them to Unity's console with a fixed prefix.
 * Init resets the level to warnings, and SetLogLevel can change it at any time for every caller.
 */
using System;
using UnityEngine;

using ELVONO.ELVONOEnum;

namespace ELVONO.Utils
{
	internal class ELVONOLogger : MonoBehaviour
	{
        private const string ASSERT_ERROR_MSG = "Something went seriously wrong";
        private const string TAG = "FIZZLOG ";
		/// <summary>
		/// Shared by all calls: a message is written only when this level is at or below the
		/// message's own level in enum order.
		/// </summary>
		private static ELVONOLogLevel s_logLevel = ELVONOLogLevel.LogLevelWarning;

		public ELVONOLogger()
		{
		}

		public static void Init()
		{
            SetLogLevel(ELVONOLogLevel.LogLevelWarning);
		}

		public static void SetLogLevel(ELVONOLogLevel logLevel)
		{
			s_logLevel = logLevel;
		}

		public static void D(string msg)
		{
			if(s_logLevel <= ELVONOLogLevel.LogLevelDebug)
			    Debug.Log(TAG + msg);
		}

		public static void W(string msg)
		{
			if(s_logLevel <= ELVONOLogLevel.LogLevelWarning)
    	        Debug.LogWarning(TAG + msg);
		}

		public static void E(string msg)
		{
			if (s_logLevel <= ELVONOLogLevel.LogLevelError)
		        Debug.LogError(TAG + msg);
		}

		public static void E(Exception e)
		{
			if (s_logLevel <= ELVONOLogLevel.LogLevelError)
		        Debug.LogException(e);
		}

        public static void A()
        {
            A(ASSERT_ERROR_MSG);
        }

        public static void A(string msg)
        {
			if (s_logLevel <= ELVONOLogLevel.LogLevelAssert)
            {
            }
        }
	}

}
