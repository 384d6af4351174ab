using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Управляет интерфейсом NewItemOpenedView, в котором нужно обеспечить вывод информации в интерфейс.
    /// Так же реализует события.
    /// </summary>
    public class NewItemOpenedView : MonoBehaviour
    {
        [Header("Common")]
        public UISprite Icon;        
        
        [Header("SpritesToExchange")]                
        public UISprite MainRibbon;
        public UISprite TitleRibbon;

        [Header("Labels")]
        public UILocalize TitleLabel;
        public UILocalize NameLabel;
        public UILocalize ActionButtonLabel;

        [Header("Buttons")]
        public UIButton ShareButton;
        public UIButton DoActionButton;
    }
}
