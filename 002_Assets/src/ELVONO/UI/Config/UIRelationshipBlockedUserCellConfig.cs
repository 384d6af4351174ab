/*
 * Sets the defaults for a blocked-user relationship row: a gray bubble background, a size 36 red
 * semibold nickname, and a genericButton avatar mask that replaces the avatarContainer mask set by
 * UIAvatarConfig.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;

    public class UIRelationshipBlockedUserCellConfig : UIRelationshipCellConfig
    {
        public UIRelationshipBlockedUserCellConfig()
        {
            this.backgroundConfig.source = "bubble_2@2x";
            this.backgroundConfig.color = Color.gray;

            this.nickConfig.fontSize = 36;
            this.nickConfig.color = Color.red;
            this.nickConfig.font = "SourceSansPro-Semibold";

            this.avatarConfig.maskImageConfig.source = "genericButton";
        }

        /// <summary>
        /// This loader adds no keys and reads only the three base ones.
        /// </summary>
        public override void LoadConfigration(JSONClass jsonClass)
        {
            base.LoadConfigration(jsonClass);
        }
    }
}
