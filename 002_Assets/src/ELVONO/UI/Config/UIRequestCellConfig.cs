/*
 * Groups the four style parts of a request row (background, avatar, title and message), each
 * created with its own constructor's defaults. This class has no loader of its own, so these parts
 * stay as constructed here.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;    

    public class UIRequestCellConfig
    {
        public UIImageConfig                backgroundImage;
        public UIAvatarConfig               avatar;
        public UITextConfig                 titleLabel;
        public UITextConfig                 messageLabel;
        
        public UIRequestCellConfig()
        {
            this.backgroundImage = new UIImageConfig();

            this.avatar = new UIAvatarConfig();

            this.titleLabel = new UITextConfig();

            this.messageLabel = new UITextConfig();
        }
    }
}
