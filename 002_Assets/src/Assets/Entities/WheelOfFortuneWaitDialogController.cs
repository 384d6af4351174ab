/*
 * Shows the waiting dialog for a wheel of fortune that cannot be used yet. It shows a countdown to
 * the next free use, a boost button whose price is recalculated from the remaining time, a
 * watch-ad button and a rendered character. CreateDialog returns the already open instance if
 * there is one, or a new controller. Instantiate fills the view, starts a once-a-second refresh,
 * wires events and applies the current ad and block states. The item's Block and WheelIsArrived
 * events and the ad manager's availability event then drive the view, and UnLinkEvents and
 * ClearDialog undo the subscriptions, timer and character.
 */
using System;
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
  public class WheelOfFortuneWaitDialogController : DialogController
  {
    /// <summary>
    /// Pending one-second refresh registered by Update; it is replaced on each tick and removed in
    /// ClearDialog.
    /// </summary>
    TimerListener _updateTimer;

    CharacterBaseController _characterController;

    DialogView.Settings _dialogSettings = new DialogView.Settings(true, false);

    /// <summary>
    /// Typed access to the instantiated view; the as-cast gives null until the base has created a
    /// view of this type.
    /// </summary>
    private WheelOfFortuneWaitDialogView _view {
      get {
        return this._uniView as WheelOfFortuneWaitDialogView;
      }
    }

    /// <summary>
    /// The casts to WheelOfFortuneDialogItem in the other methods rely on AsDialogItem producing
    /// that type; the prefab is loaded by resource name.
    /// </summary>
    public WheelOfFortuneWaitDialogController (WheelOfFortuneItem item) : base(item.AsDialogItem(), Toolbox.Instance.UserInterfacesManagerController)
    {
      this.Prefab = Resources.Load<GameObject>("WheelOfFortuneWaitArrival");
    }

    public static WheelOfFortuneWaitDialogController CreateDialog (WheelOfFortuneItem item)
    {
      WheelOfFortuneWaitDialogController result = null;
      // When this dialog type is already open, that instance is returned and the item passed in is
      // not used, so a second call does not build another wait dialog.
      if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(WheelOfFortuneWaitDialogController))) {
        result = (Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(WheelOfFortuneWaitDialogController))
        as WheelOfFortuneWaitDialogController);
      }
      else {
        result = new WheelOfFortuneWaitDialogController(item);
      }
      return result;
    }

    public override void InstantiateController ()
    {
      base.InstantiateController();
    }

    public override bool Instantiate ()
    {
      // Everything below needs the view created by the base call, so it runs only on success; the
      // last two calls set the initial button state that later events keep current.
      bool result = base.Instantiate();
      if (result) {
        this.Fill(this._dialogSettings);
        this.Update();
        this.LinkEvents();
        this.SetAvailabilityAdsButton(Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.WheelOfFortuneBoostArrive));
        WheelOfFortuneItem wheelOfFotuneItem = (this.Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
        this.Block(wheelOfFotuneItem.IsBlocked);
      }
      return result;
    }

    public override void LinkEvents ()
    {
      base.LinkEvents();
      WheelOfFortuneItem item = (this.Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
      // Boost takes two clicks: the first only turns on the button's confirmation mode, the second
      // calls BoostArrival and turns the mode off again.
      this._view.BoostButton.onClick.Add(new EventDelegate(() => {
        if (!this._view.BoostButton.IsConfirmationActive) {
          this._view.BoostButton.IsConfirmationActive = true;
        }
        else {
          item.BoostArrival();
          this._view.BoostButton.IsConfirmationActive = false;
        }
      }));
      this._view.WatchAdsButton.onClick.Add(new EventDelegate(() => {
        Toolbox.Instance.ADsManager.ShowADs(ADsManager.PlaceType.WheelOfFortuneBoostArrive);
      }));
      // Block toggles the buttons and WheelIsArrived closes this dialog; these and the ad
      // subscription are removed again in UnLinkEvents.
      item.Block += this.Block;
      item.WheelIsArrived += this.Close;
      Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged += this.SetAvailabilityAdsButton;
    }

    public override void Update ()
    {
      base.Update();
      WheelOfFortuneItem wheelOfFotuneItem = (this.Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
      // Removing the earlier listener first keeps one pending refresh at a time; the new one
      // re-runs Update after one second, so the label and cost tick down while the dialog is open.
      if (this._updateTimer != null) {
        MonoSingleton<TimerDispatcher>.Instance.RemoveListener(this._updateTimer);
      }
      int timeBeforeNextFreeUsage = wheelOfFotuneItem.TimeBeforeNextFreeUsage;
      this._view.TimerLabel.text = TimeUtils.FormatTime(timeBeforeNextFreeUsage, 2, true, " ");
      // The cost is derived from the remaining seconds, so it is recomputed on every tick.
      this._view.BoostButton.Cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(timeBeforeNextFreeUsage);
      this._updateTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1.0, this.Update);
    }

    public override void Fill (DialogView.Settings settings)
    {
      base.Fill(settings);
      WheelOfFortuneItem wheelOfFotuneItem = (this.Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
      // The wheel type's name is used as the title's localization key.
      this._view.TitleView.Title.SetKey(wheelOfFotuneItem.Type.Name);
      this.FillDialog();
    }

    public void FillDialog ()
    {
      WheelOfFortuneItem item = (this.Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
      // Creates a dialog controller for the type's owner character, renders it to a texture
      // pivoted at the legs and plays the ArgaliStandWithFan special animation.
      this._characterController = item.Type.OwnerCharacter.Create().CreateDialogController(
      this, false, CharacterRenderToTexture.PivotType.Legs);
      this._characterController.Instantiate();
      this._characterController.PlayAnimation(CharacterType.SpecialAnimationActions[CharacterSpecialAnimationType.
        ArgaliStandWithFan]);
      this._view.CharacterTexture.gameObject.SetActive(true);
      this._view.CharacterTexture.mainTexture = this._characterController.AsTexture();
    }

    private void Block (bool willBeBlocked)
    {
      // Both buttons are disabled together while the item is blocked and enabled again when the
      // block lifts.
      this._view.BoostButton.EnableButton(!willBeBlocked, true);
      this._view.WatchAdsButton.EnableButton(!willBeBlocked, true);
    }

    private void SetAvailabilityAdsButton (bool isVisible)
    {
      // The ad manager is asked again for this placement on top of isVisible, and the two objects
      // always get opposite states, so exactly one of them is shown.
      this._view.HasAdsObject.SetActive(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.WheelOfFortuneBoostArrive));
      this._view.HasNoAdsObject.SetActive(!(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.WheelOfFortuneBoostArrive)));
    }

    public override void UnLinkEvents ()
    {
      base.UnLinkEvents();
      WheelOfFortuneItem item = (this.Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
      // Clearing the click lists drops the lambdas added in LinkEvents, so linking again does not
      // make the boost or ad actions fire twice.
      this._view.BoostButton.onClick.Clear();
      this._view.WatchAdsButton.onClick.Clear();
      item.Block -= this.Block;
      item.WheelIsArrived -= this.Close;
      Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged -= this.SetAvailabilityAdsButton;
    }

    protected override void ClearDialog ()
    {
      base.ClearDialog();
      // Stops the self-rescheduling refresh and destroys the character render, so the closed
      // dialog keeps no timer or texture.
      if (this._updateTimer != null) {
        MonoSingleton<TimerDispatcher>.Instance.RemoveListener(this._updateTimer);
      }
      if (this._characterController != null) {
        this._view.CharacterTexture.gameObject.SetActive(false);
        this._view.CharacterTexture.mainTexture = null;
        this._characterController.Destroy(null);
      }
    }
  }
}
