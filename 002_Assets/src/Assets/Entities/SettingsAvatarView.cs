/*
 * Holds inspector references for one avatar choice: its button, image, platform icon, selection
 * marker and border.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class SettingsAvatarView : MonoBehaviour
    {
        public UIButton Button;
        public UITexture AvatarTexture;
        public UISprite PlatformSprite;
        public GameObject IsSelectedObject;
        public UISprite BorderSprite;
    }
}
