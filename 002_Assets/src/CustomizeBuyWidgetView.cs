/*
 * Shows the purchase control for one customize set element, picking either a plain buy button or a
 * crystal-cost button based on the resource type of the element's price. SetView stores the
 * element id, and the crystal click handler looks that id up again to get the current price. Both
 * buttons raise the same OnBuyButtonClicked action. The crystal path needs two clicks: the first
 * arms a confirmation, and only a click made while it is armed raises the purchase.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class CustomizeBuyWidgetView : MonoBehaviour
{
    [SerializeField]
    private UIButton _buyButton;

    [SerializeField]
    private ButtonWithConfirmationAndCost _buyButtonForCrystals;

    /// <summary>
    /// Set by SetView and read again on each crystal-button click to get the price of the element
    /// being shown.
    /// </summary>
    private int _currentSetElementId;

    /// <summary>
    /// The plain button raises this on every click; the crystal button raises it only while its
    /// confirmation is armed. When no listener is attached, the click is ignored.
    /// </summary>
    public Action OnBuyButtonClicked;

    public void Awake()
    {
        this._buyButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.HandleBuyButtonClicked)));
        this._buyButtonForCrystals.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.HandleBuyButtonForCrystalsClicked)));
    }

    private void HandleBuyButtonClicked()
    {
        MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
        if (this.OnBuyButtonClicked != null)
        {
            this.OnBuyButtonClicked();
        }
    }

    public void SetView(int setElementId)
    {
        this._currentSetElementId = setElementId;
        Requirement purchasePrice = MonoSingleton<Toolbox>.Instance.AdminData.CustomizeManagerType.FindSetElementById(this._currentSetElementId).PurchasePrice;
        // A crystal price shows the cost button with its confirmation switched off, so an armed
        // state from a previously shown element does not carry over. Any other resource type shows
        // the plain button instead.
        if (purchasePrice.ResourceType.GenesisType == ResourceSubtypes.CRYSTAL_RESOURCE)
        {
            this._buyButton.gameObject.SetActive(false);
            this._buyButtonForCrystals.Cost = purchasePrice.Count;
            this._buyButtonForCrystals.IsConfirmationActive = false;
            this._buyButtonForCrystals.gameObject.SetActive(true);
            return;
        }

        this._buyButton.gameObject.SetActive(true);
        this._buyButtonForCrystals.gameObject.SetActive(false);
    }

    private void HandleBuyButtonForCrystalsClicked()
    {
        MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
        // The first click checks whether the player has the price. If so, confirmation is armed at
        // once; if not, the not-enough-resources dialog opens and its callback arms confirmation.
        // A later click while armed raises the purchase.
        if (!this._buyButtonForCrystals.IsConfirmationActive)
        {
            Requirement createNewRequirementForHarvest = MonoSingleton<Toolbox>.Instance.AdminData.CustomizeManagerType.FindSetElementById(this._currentSetElementId).PurchasePrice;
            bool flag = MonoSingleton<Toolbox>.Instance.RequirementsManager.Has(createNewRequirementForHarvest);
            if (flag)
            {
                this._buyButtonForCrystals.IsConfirmationActive = true;
            }
            else
            {
                MonoSingleton<Toolbox>.Instance.RequirementsManager.ShowDialogNotEnoughResources(new List<Requirement>
                {
                    createNewRequirementForHarvest
                }, delegate ()
                {
                    this._buyButtonForCrystals.IsConfirmationActive = true;
                }, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
            }
        }
        else if (this.OnBuyButtonClicked != null)
        {
            this.OnBuyButtonClicked();
        }
    }

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }

    public void Block(bool willBeBlocked)
    {
        // Both buttons are blocked or unblocked together, whichever one is visible.
        this._buyButton.EnableButton(!willBeBlocked, true);
        this._buyButtonForCrystals.EnableButton(!willBeBlocked, true);
    }

    private void OnDisable()
    {
        // Resetting the confirmation here means the widget is unconfirmed again each time it is
        // re-enabled.
        this._buyButtonForCrystals.IsConfirmationActive = false;
    }
}
