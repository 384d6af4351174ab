/*
 * Defines user search screen styling: backgrounds for the page and header, back and done buttons,
 * a title, a search input and the style for each found user's cell. The constructor creates all
 * seven parts. LoadConfigration overlays any of them whose key appears in the JSON object.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIUserSearchViewConfig
    {
        public UIImageConfig backgroundImage;

        public UIImageConfig headerBackgroundImage;

        public UIButtonConfig backButton;

        public UITextConfig titleLabel;

        public UIButtonConfig doneButton;

        /// <summary>
        /// This is a separate instance from UIConfig.searchInputConfig, so it is styled only
        /// through this object's searchInput key.
        /// </summary>
        public UISearchInputConfig searchInput;

        /// <summary>
        /// Its type is UISearchUserCellConfig, not the UISearchUserCellViewConfig held in UIConfig,
        /// and it is read from the key searchedUserCellView.
        /// </summary>
        public UISearchUserCellConfig searchedUserCellView;

        public UIUserSearchViewConfig()
        {
            backgroundImage = new UIImageConfig();
            headerBackgroundImage = new UIImageConfig();
            backButton = new UIButtonConfig();
            // The title gets no defaults here, so its size stays 0 until loaded.
            titleLabel = new UITextConfig();
            doneButton = new UIButtonConfig();
            searchInput = new UISearchInputConfig();
            searchedUserCellView = new UISearchUserCellConfig();
        }

        /// <summary>
        /// A null object returns with nothing changed. Repeated calls overlay new values on top of
        /// earlier ones.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("headerBackgroundImage"))
                {
                    headerBackgroundImage.LoadConfigration(jsonClass["headerBackgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("doneButton"))
                {
                    doneButton.LoadConfigration(jsonClass["doneButton"].AsObject);
                }

                if (jsonClass.HasKey("searchInput"))
                {
                    searchInput.LoadConfigration(jsonClass["searchInput"].AsObject);
                }

                if (jsonClass.HasKey("searchedUserCellView"))
                {
                    searchedUserCellView.LoadConfigration(jsonClass["searchedUserCellView"].AsObject);
                }
            }
        }
    }
}
