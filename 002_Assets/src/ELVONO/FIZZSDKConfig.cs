using System;

#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE
using UnityEngine;
#endif
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO
{
    public class FIZZSDKConfig
    {
        protected FIZZSDKConfig() { }

        public string Token
        {
            get;
            set;
        }

        public string GameId
        {
            get;
            set;
        }

        /// <summary>
        /// Connection environment for the SDK.
        /// </summary>
        public ELVONOEnum.FIZZSDKEnvironment SDKEnvironment
        {
            get;
            set;
        }

        public static FIZZSDKConfig CreateWithEnvironment(
            string userToken,
            string appId,
            ELVONOEnum.FIZZSDKEnvironment sdkConnectEnvironment)
        {
            FIZZSDKConfig config = new FIZZSDKConfigImpl();
            config.InitWithEnvironment(
                userToken,
                appId,
                sdkConnectEnvironment);

            return config;
        }

        protected void InitWithEnvironment(
            string userToken,
            string appId,
            ELVONOEnum.FIZZSDKEnvironment sdkConnectEnvironment)
        {
            Token = userToken;
            GameId = appId;
            SDKEnvironment = sdkConnectEnvironment;
        }

        internal string ClassName
        {
            get { return this.GetType().Name; }
        }

        public static void CreateOrFindUser(string clientSecret, string appId, string gameUserId, ELVONOEnum.FIZZSDKEnvironment sdkConnectEnvironment, Action<FIZZSDKConfig, ELVONO.Models.ELVONOError> ack)
        {
            ELVONO.Managers.ELVONOBridgeManager.CreateOrFindUser(clientSecret,appId,gameUserId, sdkConnectEnvironment, ack);
        }
    }

    /// <summary>
    /// ElvoNo sdk Connect Info.
    /// </summary>
    internal class FIZZSDKConfigImpl : FIZZSDKConfig
    {
        private const string KEY_TOKEN = "token";
        private const string KEY_GAME_ID = "gameId";
        private const string KEY_SDK_ENVIROMENT = "sdkEnvironment";

        public FIZZSDKConfigImpl() : base() { }

        public static FIZZSDKConfigImpl Create(JSONClass dict)
        {
            FIZZSDKConfigImpl config = new FIZZSDKConfigImpl();
            config.Init(dict);

            return config;
        }

        private void Init(JSONClass dict)
        {
            Token = FIZZJSONParser.GetString(dict, KEY_TOKEN, ClassName);
            GameId = FIZZJSONParser.GetString(dict, KEY_GAME_ID, ClassName);
            SDKEnvironment = (ELVONOEnum.FIZZSDKEnvironment)FIZZJSONParser.GetInt(dict, KEY_SDK_ENVIROMENT, ClassName);
        }

        internal JSONClass ToJson()
        {
            JSONClass jsonObject = new JSONClass();
            jsonObject.Add(KEY_TOKEN, Token);
            jsonObject.Add(KEY_GAME_ID, GameId);
            jsonObject.Add(KEY_SDK_ENVIROMENT, new JSONData((int)this.SDKEnvironment));

            return jsonObject;
        }
    }
}
