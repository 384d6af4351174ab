/*
 * Runs the barn panel in the main overlay. It loads the panel prefab, wires the stock button to
 * open a barn storage dialog, and on each Update copies the barn's occupancy and capacity into a
 * label and progress bar. While the shop panel is open it closes itself, and when the shop closes
 * it reopens only if the barn is nearly full. _barnStockPanelScript is set only in
 * InstantiateController, and both LinkEvents and Update dereference it, so instantiation must come
 * first.
 */
using Assets.Arch.Mvc;
using UnityEngine;



namespace Assets.Entities {

    public class BarnPanelController : OverlayAbovePanelController
    {
        MainPanelBarnStockPanel _barnStockPanelScript;

        public BarnPanelController() : base(null, Toolbox.Instance.OverlayMainPanel)
        {
            Prefab = Resources.Load<GameObject>("MainPanelBarn");
            // The panel stays open when other overlay panels are opened.
            IsClosingOthers = false;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            // Cached here because LinkEvents and every Update reach the label, bar and button
            // through this script.
            _barnStockPanelScript = GameObject.GetComponentInChildren<MainPanelBarnStockPanel>();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            _barnStockPanelScript.BarnStockPanelButton.onClick.Add( new EventDelegate( () =>
            {
                // Each click builds a fresh dialog around the player's current barn storage item.
                var scr = BarnStockMainDialogController.CreateDialog( new ResourceStorageDialogItem( Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Barn ) );
                scr.Instantiate();              
            } ) );

             // Следим за шопом

            if( !Toolbox.Instance.isFriendModeActive && Toolbox.Instance.OverlayMainPanel.ShopPanel != null )
            {
                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasOpened += () =>
                {
                    ClosePanel();
                };

                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasClosed += () =>
                {
                    // After the shop closes, the panel comes back only when the last Update
                    // flagged the barn as at least 95% full.
                    if( CanNotBeClosedRegularWay )
                        OpenPanel();
                };
            }
        }

        public override void Update ()
        {
            int currentCapasity = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Barn.CurrentLevelCapasity;
            int currentOccupancy = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Barn.CurrentOccupancy;
            float fraction = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Barn.CurrentOccupationAsFraction;
            _barnStockPanelScript.ValueLabel.text = currentOccupancy + "/"+ currentCapasity;
            _barnStockPanelScript.ProgressBar.value = fraction;
            // The flag is computed before base.Update runs, so the base sees this frame's value.
            // For example, 95 of 100 gives 0.95 and sets it, while 94 of 100 clears it.
            CanNotBeClosedRegularWay = fraction >= 0.95;
            base.Update ();
        }
    }
}
