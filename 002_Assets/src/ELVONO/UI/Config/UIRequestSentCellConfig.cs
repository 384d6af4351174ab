/*
 * Holds the cancel button image for a sent-request row. LoadConfigration overrides it only when
 * cancelButtonImage is present, so a null object or an absent key keeps the UIImageConfig
 * defaults.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;

    public class UIRequestSentCellConfig
    {
        public UIImageConfig cancelButtonImage;

        public UIRequestSentCellConfig()
        {
            this.cancelButtonImage = new UIImageConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("cancelButtonImage"))
                {
                    this.cancelButtonImage.LoadConfigration(jsonClass["cancelButtonImage"].AsObject);
                }
            }
        }
    }
}
