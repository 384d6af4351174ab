/*
 * Two warning popups for a barn or silo model, each filling the base panel's description key, icon
 * and button in InstantiateController. The description key depends on whether the storage subtype
 * is Barn. isNormalModeActive is read once when the panel is built and captured by the button
 * action. On the home farm the button acts on the storage (move to restore it, or open its main
 * dialog); elsewhere it sends the player home.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    /// <summary>
    /// Describes popup-panel, which shows to user if he moved on his farm for the first time with placed and not restored barnstock
    /// </summary>
    public class BarnStockNeedToBeRestored : PopupPanelWarningController
    {
        public BarnStockNeedToBeRestored(ResourceStorageItem item, Controller parent) : base(item, parent) { }
        public override void InstantiateController()
        {
            base.InstantiateController();
            var item = Item as ResourceStorageItem;
            var isHome = Toolbox.Instance.isNormalModeActive;
            // These are localization keys chosen by storage subtype; every subtype other than Barn
            // gets the silo text.
            _description = item.ResourceStorageType.StorageType == ResourceStorageSubtype.Barn ? "Title_txt_grade_ambar" : "Title_txt_grade_silo";
            _iconName = item.ResourceStorageType.PrefabForUIName;
            _buttonAction = () =>
            {
                if (isHome)
                {
                    item.MoveToForRestoring();
                }
                else
                {
                    Toolbox.Instance.GoHome();
                } 
            };
            // The button label follows the same mode flag as the action, so label and action
            // always match.
            _buttonText = isHome ? "Buttons_restore" : "Go_home";
        }
    }

    /// <summary>
    /// Describes popup-panel, which shows to user, if a barn stock was increased to its maximum capacity
    /// </summary>
    public class BarnStockNotEnoughResources : PopupPanelWarningController
    {
        public BarnStockNotEnoughResources(ResourceStorageItem item, Controller parent) : base(item, parent) { }
        public override void InstantiateController()
        {
            base.InstantiateController();
            var item = Item as ResourceStorageItem;
            var isHome = Toolbox.Instance.isNormalModeActive;
            _description = item.ResourceStorageType.StorageType == ResourceStorageSubtype.Barn ? "Title_txt_barn_full" : "Title_txt_silo_full";
            _iconName = item.ResourceStorageType.PrefabForUIName;
            _buttonAction = () =>
            {
                if (isHome)
                {
                    // Opens the storage's main dialog, where the capacity upgrade is offered.
                    item.OpenMainDialog();
                }
                else
                {
                    Toolbox.Instance.GoHome();
                }  
            };
            _buttonText = isHome ? "Buttons_increase_txt" : "Go_home";
        }
    }
}
