/*
 * Styles a relationship list screen with a background image and one row style. The row is the
 * plain UIRelationshipCellConfig, so it starts without the friend or blocked-user defaults. Only a
 * relationshipCell theme object changes it, through the base loader's three keys.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;

    public class UIRelationshipViewConfig
    {
        public UIImageConfig backgroundImage;

        public UIRelationshipCellConfig relationshipCell;

        public UIRelationshipViewConfig()
        {
            this.backgroundImage = new UIImageConfig();

            this.relationshipCell = new UIRelationshipCellConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    this.backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("relationshipCell"))
                {
                    this.relationshipCell.LoadConfigration(jsonClass["relationshipCell"].AsObject);
                }
            }
        }
    }
}
