/*
 * Defines user settings screen styling: background, header and avatar backdrop images, an avatar,
 * and inputs for nick and mood. It also covers the auto-translation icon and text, register and
 * sign-in buttons, the block list section with its blocked user cell, and a build detail line. All
 * fifteen parts are created by field initializers, so the constructor has no logic.
 * LoadConfigration checks each key in declaration order and overlays only the parts that appear.
 * Each key feeds a different instance, so that order does not change the result.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIUserSettingsViewConfig
    {
        public UIImageConfig mainBackgroundConfig = new UIImageConfig();
        public UIImageConfig headerBackgroundConfig = new UIImageConfig();
        public UIImageConfig avatarBackgroundConfig = new UIImageConfig();
        /// <summary>
        /// This avatar style is separate from UIConfig.avatarConfig and is set only through this
        /// object's avatarConfig key.
        /// </summary>
        public UIAvatarConfig avatarConfig = new UIAvatarConfig();
        /// <summary>
        /// Nick and mood share a type but are two instances, so styling one in JSON leaves the
        /// other as it was.
        /// </summary>
        public UIUpdateSettingsInputConfig userNickSettingsConfig = new UIUpdateSettingsInputConfig();
        public UIUpdateSettingsInputConfig userMoodSettingsConfig = new UIUpdateSettingsInputConfig();
        public UIImageConfig autoTranslationIconConfig = new UIImageConfig();
        /// <summary>
        /// The text parts here carry no default font or size. Without JSON they keep a null font,
        /// size 0 and a zero color.
        /// </summary>
        public UITextConfig autoTranslationTextConfig = new UITextConfig();
        public UIButtonConfig registerUserButtonConfig = new UIButtonConfig();
        public UIButtonConfig signInButtonConfig = new UIButtonConfig();
        public UITextConfig blockListTitleConfig = new UITextConfig();
        public UIImageConfig blockListIconConfig = new UIImageConfig();
        public UITextConfig addBlockUserTextConfig = new UITextConfig();
        /// <summary>
        /// This is separate from UIConfig.relationshipBlockedUserCellConfig, so a theme entry for
        /// that static does not style the cells in this block list.
        /// </summary>
        public UIRelationshipBlockedUserCellConfig blockedUserCellConfig = new UIRelationshipBlockedUserCellConfig();
        public UITextConfig buildDetailTextConfig = new UITextConfig();

        public UIUserSettingsViewConfig() { }

        /// <summary>
        /// A null object changes nothing. For example, an object holding only signInButtonConfig,
        /// with a textConfig inside, restyles that button's text and leaves the other fourteen
        /// parts untouched.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("mainBackgroundConfig"))
                {
                    mainBackgroundConfig.LoadConfigration(jsonClass["mainBackgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("headerBackgroundConfig"))
                {
                    headerBackgroundConfig.LoadConfigration(jsonClass["headerBackgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("avatarBackgroundConfig"))
                {
                    avatarBackgroundConfig.LoadConfigration(jsonClass["avatarBackgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("avatarConfig"))
                {
                    avatarConfig.LoadConfigration(jsonClass["avatarConfig"].AsObject);
                }

                if (jsonClass.HasKey("userNickSettingsConfig"))
                {
                    userNickSettingsConfig.LoadConfigration(jsonClass["userNickSettingsConfig"].AsObject);
                }

                if (jsonClass.HasKey("userMoodSettingsConfig"))
                {
                    userMoodSettingsConfig.LoadConfigration(jsonClass["userMoodSettingsConfig"].AsObject);
                }

                if (jsonClass.HasKey("autoTranslationIconConfig"))
                {
                    autoTranslationIconConfig.LoadConfigration(jsonClass["autoTranslationIconConfig"].AsObject);
                }

                if (jsonClass.HasKey("autoTranslationTextConfig"))
                {
                    autoTranslationTextConfig.LoadConfigration(jsonClass["autoTranslationTextConfig"].AsObject);
                }

                if (jsonClass.HasKey("registerUserButtonConfig"))
                {
                    registerUserButtonConfig.LoadConfigration(jsonClass["registerUserButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("signInButtonConfig"))
                {
                    signInButtonConfig.LoadConfigration(jsonClass["signInButtonConfig"].AsObject);
                }

                if (jsonClass.HasKey("blockListTitleConfig"))
                {
                    blockListTitleConfig.LoadConfigration(jsonClass["blockListTitleConfig"].AsObject);
                }

                if (jsonClass.HasKey("blockListIconConfig"))
                {
                    blockListIconConfig.LoadConfigration(jsonClass["blockListIconConfig"].AsObject);
                }

                if (jsonClass.HasKey("addBlockUserTextConfig"))
                {
                    addBlockUserTextConfig.LoadConfigration(jsonClass["addBlockUserTextConfig"].AsObject);
                }

                if (jsonClass.HasKey("blockedUserCellConfig"))
                {
                    blockedUserCellConfig.LoadConfigration(jsonClass["blockedUserCellConfig"].AsObject);
                }
                
                // This key is read last; if it is missing, as with every other key, the current
                // style is kept.
                if (jsonClass.HasKey("buildDetailTextConfig"))
                {
                    buildDetailTextConfig.LoadConfigration(jsonClass["buildDetailTextConfig"].AsObject);
                }
            }
        }
    }
}
