/*
 * Holds scene references for a popup with two widget states, and for both cost and level a value
 * label, a completed-mark sprite and a buy button; it has no behaviour, so whatever uses it fills
 * and toggles these.
 */
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Вид панели открытия новой зоны (OpenZonePanel)
    /// </summary>
    public class UnblockZonePopupPanel : MonoBehaviour
    {
        public GameObject ClosedWidget;
        public GameObject ReadyWidget;

        public UILocalize TitleLabel;
        public UILocalize NeighbourLabel;

        public UIButton GoToBlockingZoneButton;
        public UIButton OpenZoneButton;

        public UILabel Cost;
        public UISprite IsCostCompleted;
        public ButtonWithConfirmationAndCost BuyRequiredCostButton;

        public UILabel Level;
        public UISprite IsLevelCompleted;
        public ButtonWithConfirmationAndCost BuyRequiredLevelButton;
    }
}
