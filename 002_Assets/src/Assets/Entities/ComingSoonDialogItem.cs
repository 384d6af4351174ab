/*
 * Holds the data for the coming-soon dialog and popups. Null or empty title and description keys
 * fall back to the universal coming-soon keys, while the sprite name and sub-description are kept
 * as given, null included.
 */
using Assets.Common;

namespace Assets.Entities
{
    public class ComingSoonDialogItem : DialogItem
    {
        public ComingSoonDialogItem(string titleKey, string comingSoonSprite, string descriptionKey, string subDescription) : base(true, Background.GeneralBlack)
        {
            ComingSoonSprite = comingSoonSprite;

            Description = !string.IsNullOrEmpty(descriptionKey)
           ? descriptionKey
           : "coming_soon_universal_description";

            TitleKey = !string.IsNullOrEmpty(titleKey)
            ? titleKey
            : "coming_soon_universal_title";

            SubDescription = subDescription;
        }

        public string TitleKey { get; private set; }

        public string ComingSoonSprite { get; private set; }

        public string Description { get; private set; }

        public string SubDescription { get; private set; }

    }
}
