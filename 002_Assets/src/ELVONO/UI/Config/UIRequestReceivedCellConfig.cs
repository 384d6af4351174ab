/*
 * Holds the accept and reject button images for a received-request row and does not derive from
 * UIRequestCellConfig. Both images start from UIImageConfig defaults. LoadConfigration replaces
 * each one only when its key is present and leaves the other untouched; a null object changes
 * nothing.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;

    public class UIRequestReceivedCellConfig
    {
        public UIImageConfig acceptButtonImage;

        public UIImageConfig rejectButtonImage;

        public UIRequestReceivedCellConfig()
        {
            this.acceptButtonImage = new UIImageConfig();

            this.rejectButtonImage = new UIImageConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("acceptButtonImage"))
                {
                    this.acceptButtonImage.LoadConfigration(jsonClass["acceptButtonImage"].AsObject);
                }

                if (jsonClass.HasKey("rejectButtonImage"))
                {
                    this.rejectButtonImage.LoadConfigration(jsonClass["rejectButtonImage"].AsObject);
                }
            }
        }
    }
}
