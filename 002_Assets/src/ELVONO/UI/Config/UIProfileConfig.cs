/*
 * Styles the user profile card: background, close button, avatar, nickname and mood text, and the
 * friend, chat and block action buttons. All parts are created by field initializers, so they
 * exist before the empty constructor runs. LoadConfigration then fills each one whose key is
 * present in the theme.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.UI.Components;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIProfileConfig
    {
        /// <summary>
        /// Loading writes into these instances without a null check, so a caller that sets one of
        /// these public fields to null must not then load a theme carrying its key.
        /// </summary>
        public UIImageConfig backgroundImageConfig = new UIImageConfig();
        public UIButtonConfig closeButtonConfig = new UIButtonConfig();
        public UIAvatarConfig avatarConfig = new UIAvatarConfig();
        public UITextConfig nickConfig = new UITextConfig();
        public UITextConfig moodConfig = new UITextConfig();

        /// <summary>
        /// The three action buttons share one type but have separate keys, so each must be styled
        /// on its own in the theme.
        /// </summary>
        public UIButtonConfig friendButtonConfig = new UIButtonConfig();
        public UIButtonConfig chatButtonConfig = new UIButtonConfig();
        public UIButtonConfig blockButtonConfig = new UIButtonConfig();

        public UIProfileConfig()
        {

        }

        /// <summary>
        /// Keys match the field names including the Config suffix, unlike the shorter keys of the
        /// group screens. A missing key keeps that part's default.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }

                if (jsonClass.HasKey("closeButtonConfig"))
                {
                    closeButtonConfig.LoadConfigration(jsonClass["closeButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("avatarConfig"))
                {
                    avatarConfig.LoadConfigration(jsonClass["avatarConfig"].AsObject);
                }

                if (jsonClass.HasKey("nickConfig"))
                {
                    nickConfig.LoadConfigration(jsonClass["nickConfig"].AsObject);
                }

                if (jsonClass.HasKey("moodConfig"))
                {
                    moodConfig.LoadConfigration(jsonClass["moodConfig"].AsObject);
                }

                if (jsonClass.HasKey("friendButtonConfig"))
                {
                    friendButtonConfig.LoadConfigration(jsonClass["friendButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("chatButtonConfig"))
                {
                    chatButtonConfig.LoadConfigration(jsonClass["chatButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("blockButtonConfig"))
                {
                    blockButtonConfig.LoadConfigration(jsonClass["blockButtonConfig"].AsObject);
                }
            }
        }
    }

}
