/*
 * Drives the dialog shown when the player lacks requirements. CreateDialog either reuses the open
 * instance by replacing its Item or builds a new one. Instantiate then fills the view and links
 * the buttons. Classic mode shows a crystal price behind a two-click buy button, and Totem mode
 * offers a jump to a building that produces the missing chest resource. Fill and LinkEvents share
 * _buildingMoveTo and _callbackMovingToBuilding. ClearDialog resets the buy button, drops the
 * success callback and destroys the grid cells.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class NotEnoughResourcesDialogController : DialogController
{

#region Constructor

    /// <summary>
    /// Private, so instances come only from CreateDialog. It loads both the dialog prefab and the
    /// prefab used for each grid cell.
    /// </summary>
    private NotEnoughResourcesDialogController(NotEnoughResourcesDialogItem item)
        : base(item, MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController)
    {
        Prefab = Resources.Load<GameObject>("RequirementNotEnoughDialog");
        _prefabGridItem = Resources.Load<GameObject>("NotEnoughResourcesDialogItem");
    }

    private NotEnoughResourcesDialogView _view
    {
        get
        {
            // Yields null when the current view is not a NotEnoughResourcesDialogView.
            return _uniView as NotEnoughResourcesDialogView;
        }
    }

    public static NotEnoughResourcesDialogController CreateDialog(NotEnoughResourcesDialogItem item)
    {
        NotEnoughResourcesDialogController result = null;

        // At most one of these dialogs is reused. The open one keeps its view and controller, and
        // only its Item is swapped for the new one.
        if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(NotEnoughResourcesDialogController)))
        {
            result = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(NotEnoughResourcesDialogController)) as NotEnoughResourcesDialogController;
            result.Item = item;
        }
        else
        {
            result = new NotEnoughResourcesDialogController(item);
        }

        return result;
    }

#endregion

    private GameObject _prefabGridItem;

    /// <summary>
    /// Set only through InstantiateWithCallback, run after a successful Classic purchase, and reset
    /// to null in ClearDialog.
    /// </summary>
    private System.Action _onSuccessAdding;

#region Instantiating and filling

    public void InstantiateWithCallback(System.Action callback)
    {
        // A null callback leaves the field as it is, which after ClearDialog is null.
        if (callback != null)
        {
            _onSuccessAdding = () =>
            {
                callback();
            };
        }

        Instantiate();
    }

    public override bool Instantiate()
    {
        bool result = base.Instantiate();

        // Filling and event linking happen only when the base reports that the view was created.
        if (result)
        {
            Fill(new DialogView.Settings(true, false));
            LinkEvents();
        }

        return result;
    }

    public override void LinkEvents()
    {
        base.LinkEvents();

        NotEnoughResourcesDialogItem item = Item as NotEnoughResourcesDialogItem;

        // Only the button belonging to the current mode gets a handler. UnLinkEvents clears both
        // buttons.
        switch (item.DialogMode)
        {
            case NotEnoughResourcesDialogItem.NERDialogMode.Totem:
                _view.TotemButton.onClick.Add(new EventDelegate(() =>
                {
                    // _buildingMoveTo comes from Fill. When Fill found no building, a click does
                    // nothing.
                    if (_buildingMoveTo != null)
                    {
                        MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseAll();
                        CameraUtils.MoveToObject(_buildingMoveTo, Vector3.zero, _callbackMovingToBuilding);
                        // The callback is handed to MoveToObject before the field is cleared, so
                        // it is used for this move only.
                        _callbackMovingToBuilding = null;
                    }
                }));
                break;
            case NotEnoughResourcesDialogItem.NERDialogMode.Classic:
                _view.SimpleButtonToBuy.onClick.Add(new EventDelegate(() =>
                {
                    MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");

                    // The first click only arms the confirmation. The second click performs the
                    // purchase.
                    if (!_view.SimpleButtonToBuy.IsConfirmationActive)
                    {
                        _view.SimpleButtonToBuy.IsConfirmationActive = true;
                    }
                    else
                    {
                        //disable button before animation, because otherwise player can open dialog twice while activity buying process
                       _view.SimpleButtonToBuy.EnableButton(false);


                        // Buys the missing requirements for the crystal cost computed by the item,
                        // adds them through RequirementsManager, and then runs the optional
                        // success callback.
                        System.Action callback = () =>
                        {
                            MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.BuyAdditionalResources(item.Requirements, new Requirement(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType, item.CostInCrystalls), AnalyticEventSubtype.BoughtAdditionalResources_Universal);
                            MonoSingleton<Toolbox>.Instance.RequirementsManager.Add(item.Requirements);

                            if (_onSuccessAdding != null)
                            {
                                _onSuccessAdding();
                            }
                        };

                        // The same delegate fills both trailing parameters of Spend. The dialog
                        // closes right after Spend is called, without waiting for that delegate.
                        MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(new Requirement(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType, item.CostInCrystalls), null, callback, callback);

                        (Item as DialogItem).Close();
                    }
                }));
                break;
        }
    }

    public override void Fill(DialogView.Settings settings)
    {
        base.Fill(settings);

        _view.TitleView.Title.SetKey("Title_txt_noresources_0");

        NotEnoughResourcesDialogItem item = Item as NotEnoughResourcesDialogItem;

        // The two modes are exclusive, so exactly one of the two panels is shown.
        _view.CommonObject.SetActive(item.DialogMode == NotEnoughResourcesDialogItem.NERDialogMode.Classic);
        _view.TotemObject.SetActive(item.DialogMode == NotEnoughResourcesDialogItem.NERDialogMode.Totem);

        switch (item.DialogMode)
        {
            case NotEnoughResourcesDialogItem.NERDialogMode.Totem:

                // Reset, because a reused dialog may still hold a target from an earlier item.
                _buildingMoveTo = null;

                // Both loops stop at the first building found. The first requirement that has a
                // match wins, in the totem dictionary's enumeration order.
                for (int ii = 0; ii < item.Requirements.Count && _buildingMoveTo == null; ii++)
                {
                    Requirement requirement = item.Requirements[ii];

                    Dictionary<int, TotemItem> totems = MonoSingleton<Toolbox>.Instance.DynamicData.TotemItems.Rows;
                    for (int jj = 0; jj < totems.Count && _buildingMoveTo == null; jj++)
                    {
                        TotemItem totem = totems.ElementAt(jj).Value;

                        // A totem matches when it produces a resource whose genesis type equals
                        // the requirement's.
                        if (totem.Type.ElementToProduce.Type == RequirementType.RESOURCE &&
                            totem.Type.ElementToProduce.ResourceType.GenesisType == requirement.ResourceType.GenesisType)
                        {
                            // Only the listed chest subtypes lead to a target. Matching totems for
                            // any other resource are skipped.
                            if (requirement.ResourceType.GenesisType == ResourceSubtypes.CHESTS_RESOURCE ||
                                requirement.ResourceType.GenesisType == ResourceSubtypes.CHEST_WOOD_RESOURCE ||
                                requirement.ResourceType.GenesisType == ResourceSubtypes.CHEST_MINERAL_RESOURCE ||
                                requirement.ResourceType.GenesisType == ResourceSubtypes.CHEST_MINERAL_HALL_RESOURCE ||
                                requirement.ResourceType.GenesisType == ResourceSubtypes.CHEST_WOOD_HALL_RESOURCE ||
                                requirement.ResourceType.GenesisType == ResourceSubtypes.CHEST_STONE_RESOURCE)
                            {
                                // A live totem controller is targeted directly and no callback is
                                // set. Otherwise the search falls back to the parent temple's
                                // controller.
                                Controller controller = Assets.Arch.Mvc.Item.FindExistingController(totem, typeof(TotemController));
                                if (controller != null)
                                {
                                    _buildingMoveTo = controller.GameObject;
                                }
                                else
                                {
                                    TempleItem temple = totem.ParentTemple;
                                    if (temple != null)
                                    {
                                        controller = Assets.Arch.Mvc.Item.FindExistingController(temple, null);
                                        if (controller != null)
                                        {
                                            _buildingMoveTo = controller.GameObject;
                                        }
                                    }

                                    if (_buildingMoveTo != null)
                                    {
                                        // Only the temple fallback sets this callback, so arriving
                                        // at that temple opens its main dialog.
                                        _callbackMovingToBuilding = () =>
                                                                    {
                                                                        temple.OpenMainDialog();
                                                                    };
                                    }
                                    else
                                    {
                                        // Only logs. The search then continues with the next
                                        // totem.
                                        SystemInformationController.Debug("Temple for totem " + totem + " not found", false);
                                    }
                                }
                            }
                        }
                    }
                }

                break;
            case NotEnoughResourcesDialogItem.NERDialogMode.Classic:
                // The button shows the total crystal cost, and the label shows the player's
                // current crystal count.
                _view.SimpleButtonToBuy.Cost = item.CostInCrystalls;
                _view.SimpleHaveCurrency.text = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Find(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType).Count.ToString();
                break;
        }

        // Requirements with a count of 0 or less get no grid cell.
        for (int ii = 0; ii < item.Requirements.Count; ii++)
        {
            Requirement requirement = item.Requirements[ii];

            if (requirement.Count > 0)
            {
                GameObject go = NGUITools.AddChild(_view.Grid.gameObject, _prefabGridItem);

                NotEnoughResourcesDialogItemView view = go.GetComponent<NotEnoughResourcesDialogItemView>();

                if (view == null)
                {
                    SystemInformationController.Debug("Grid script not found!", false);
                }

                view.View.SetSprite(requirement.GetPrefabForUIName());
                // N0 adds group separators and drops decimals, so 12500 shows as 12,500 under an
                // en-US culture.
                view.Count.text = requirement.Count.ToString("N0");

                TooltipParentObject tooltip = go.GetComponentInChildren<TooltipParentObject>();

                if (tooltip == null)
                {
                    SystemInformationController.Debug("Cell MUST contains tooltip script, but it doesn't", false);
                }

                // The ResourceType stored here is what ShowHideTooltip later receives as data.
                tooltip.DataForFilling = requirement.ResourceType;
                tooltip.TooltipVisibility += ShowHideTooltip;
            }
        }

        // Asks the NGUI grid to lay out the newly added cells.
        _view.Grid.repositionNow = true;
    }

    public override void UnLinkEvents()
    {
        // Clears both buttons whatever the mode, matching the single handler LinkEvents added.
        _view.SimpleButtonToBuy.onClick.Clear();
        _view.TotemButton.onClick.Clear();

        base.UnLinkEvents();
    }

#endregion


#region Clear

    protected override void ClearDialog()
    {
        // Undoes the disabling and arming done by the buy handler, so a reused dialog starts with
        // an active, unarmed button.
        _view.SimpleButtonToBuy.EnableButton(true);
        _view.SimpleButtonToBuy.IsConfirmationActive = false;

        _onSuccessAdding = null;

        var children = _view.Grid.gameObject.GetChildren();

        // Destroys every cell, taking the first child each time until the list is empty.
        while (children.Count > 0)
        {
            NGUITools.Destroy(children[0]);
            children.RemoveAt(0);
        }

        base.ClearDialog();
    }

#endregion

#region Tooltips
    
    /// <summary>
    /// On show, builds a tooltip from the resource's name and description, plus the icon of its
    /// producing place when FindPlaceToProduceThis returns one. The tooltip is parented to the cell
    /// and positioned by its pivot scripts. On hide, the manager closes the tooltip.
    /// </summary>
    private void ShowHideTooltip(GameObject objectToLinkWith, object data, bool isShow)
    {
        if (isShow)
        {
            ResourceType rt = data as ResourceType;

            Type type = rt.FindPlaceToProduceThis();

            ResourceProducingByTooltipController tipController = new ResourceProducingByTooltipController(new TooltipInputTextData(rt.Name), new TooltipInputTextData(rt.TooltipDescription),
                type != null ? type.PrefabForUIName : null, MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController);
            tipController.Instantiate();
            tipController.SetParent(objectToLinkWith);
            tipController.SetPositionUsingPivotScripts();
        }
        else
        {
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseTooltip();
        }
    }
#endregion

#region Move to totem building
    #region Moving to temple building

    /// <summary>
    /// Target and arrival callback chosen by Fill in Totem mode and used by the Totem button
    /// handler.
    /// </summary>
    private GameObject _buildingMoveTo;
    private System.Action _callbackMovingToBuilding;

    #endregion
#endregion

}
