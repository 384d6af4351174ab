/*
 * Friend row styling whose defaults match the blocked-user row exactly: a gray bubble background,
 * a size 36 red semibold nickname and a genericButton avatar mask. Its loader only delegates to
 * the base class.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;

    public class UIRelationshipFriendUserCellConfig : UIRelationshipCellConfig
    {
        public UIRelationshipFriendUserCellConfig()
        {
            this.backgroundConfig.source = "bubble_2@2x";
            this.backgroundConfig.color = Color.gray;

            this.nickConfig.fontSize = 36;
            this.nickConfig.color = Color.red;
            this.nickConfig.font = "SourceSansPro-Semibold";

            this.avatarConfig.maskImageConfig.source = "genericButton";
        }

        public override void LoadConfigration(JSONClass jsonClass)
        {
            base.LoadConfigration(jsonClass);
        }
    }
}
