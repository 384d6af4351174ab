/*
 * Gathers every style the chat screen needs: its background, the message input and five kinds of
 * message row (left, left repeated, right, right repeated, notification). The constructor builds
 * each part with defaults so none is null. LoadConfigration then walks the theme object and hands
 * each present sub-object to the matching part, which fills itself in place. Parts whose key is
 * absent keep their defaults.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIChatViewConfig
    {
        public UIImageConfig backgroundConfig;

        public UIChatInputConfig chatInputConfig;
        /// <summary>
        /// Left and right rows, and their repeated forms, are styled separately. Each theme key
        /// maps to exactly one of these five fields by the same name.
        /// </summary>
        public UILeftChatCellViewConfig leftChatCellViewConfig;
        public UILeftRepeatChatCellViewConfig leftRepeatChatCellViewConfig;
        public UIRightChatCellViewConfig rightChatCellViewConfig;
        public UIRightRepeatChatCellViewConfig rightRepeatChatCellViewConfig;
        public UIChatNotificationCellViewConfig chatNotificationCellViewConfig;

        public UIChatViewConfig()
        {
            backgroundConfig = new UIImageConfig();
            // White is the default tint. When the theme has no backgroundConfig key the loader
            // never touches this part, so the background stays white.
            backgroundConfig.color = Color.white;


            chatInputConfig = new UIChatInputConfig();

            leftChatCellViewConfig = new UILeftChatCellViewConfig();
            leftRepeatChatCellViewConfig = new UILeftRepeatChatCellViewConfig();
            rightChatCellViewConfig = new UIRightChatCellViewConfig();
            rightRepeatChatCellViewConfig = new UIRightRepeatChatCellViewConfig();
            chatNotificationCellViewConfig = new UIChatNotificationCellViewConfig();
        }

        /// <summary>
        /// Parts are filled in place rather than replaced, so anything already holding a reference
        /// to one of them sees the new values. A second call with a smaller theme only overwrites
        /// the keys it contains.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            // A null theme leaves every part at its current values.
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }


                if (jsonClass.HasKey("chatInputConfig"))
                {
                    chatInputConfig.LoadConfigration(jsonClass["chatInputConfig"].AsObject);
                }

                if (jsonClass.HasKey("leftChatCellViewConfig"))
                {
                    leftChatCellViewConfig.LoadConfigration(jsonClass["leftChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("leftRepeatChatCellViewConfig"))
                {
                    leftRepeatChatCellViewConfig.LoadConfigration(jsonClass["leftRepeatChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("rightChatCellViewConfig"))
                {
                    rightChatCellViewConfig.LoadConfigration(jsonClass["rightChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("rightRepeatChatCellViewConfig"))
                {
                    rightRepeatChatCellViewConfig.LoadConfigration(jsonClass["rightRepeatChatCellViewConfig"].AsObject);
                }

                if (jsonClass.HasKey("chatNotificationCellViewConfig"))
                {
                    chatNotificationCellViewConfig.LoadConfigration(jsonClass["chatNotificationCellViewConfig"].AsObject);
                }
            }
        }
    }
}
