/*
 * Shows the silo's fill on the main panel as an "occupancy/capacity" label and a progress bar, and
 * opens the storage dialog when its button is clicked. InstantiateController looks up the view
 * script that LinkEvents and Update then use, so it must run first. Each Update re-reads the silo
 * and sets CanNotBeClosedRegularWay once the fill reaches 0.95. The shop-closed handler checks
 * that flag before reopening the panel.
 */
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Controls the resource storage view on the main panel.
    /// </summary>
    public class SiloPanelController : OverlayAbovePanelController
    {
        /// <summary>
        /// Found among the prefab's children in InstantiateController and null before that.
        /// </summary>
        private MainPanelBarnStockPanel BarnStockPanelScript;

        /// <summary>
        /// Contructor creating path to Prefab in Resources folder, then loading it. Sets some base values.
        /// </summary>
        public SiloPanelController()
            : base(null, Toolbox.Instance.OverlayMainPanel)
        {
            Prefab = Resources.Load<GameObject>("MainPanelSilo");
            IsClosingOthers = false;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            BarnStockPanelScript = GameObject.GetComponentInChildren<MainPanelBarnStockPanel>();
        }


        public override void LinkEvents()
        {
            base.LinkEvents();

            // Each click builds a new storage dialog around the current silo item.
            BarnStockPanelScript.BarnStockPanelButton.onClick.Add(new EventDelegate(() =>
            {
                var newDialog = BarnStockMainDialogController.CreateDialog(
                    new ResourceStorageDialogItem(Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Silo));
                newDialog.Instantiate();
            }));

            // Shop subscriptions are made only outside friend mode and only when a shop panel
            // exists.
            if (!Toolbox.Instance.isFriendModeActive && Toolbox.Instance.OverlayMainPanel.ShopPanel != null)
            {
                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasOpened += () => ClosePanel();
                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasClosed += () =>
                {
                    // Reopens only if the last Update saw the silo nearly full. For example, a
                    // fraction of 0.96 reopens the panel, while 0.5 leaves it hidden after the
                    // shop closes.
                    if (CanNotBeClosedRegularWay)
                    {
                        OpenPanel();
                    }
                };
            }
        }
        
        public override void Update()
        {
            
            var silo = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Silo;
            
            var barnCapacity = silo.CurrentLevelCapasity;
            var barnOccupancy = silo.CurrentOccupancy;
            var barnFilling = silo.CurrentOccupationAsFraction;

            BarnStockPanelScript.ValueLabel.text = barnOccupancy + "/" + barnCapacity;
            BarnStockPanelScript.ProgressBar.value = barnFilling;

            // A fraction of 0.95 gives true and 0.94 gives false, which decides whether the panel
            // returns after the shop closes.
            CanNotBeClosedRegularWay = barnFilling >= 0.95;
            
            base.Update();
        }
    }
}
