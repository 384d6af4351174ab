/*
 * Panel for one slot of the player's own order. It shows the toll resource, the owned amount
 * against the needed amount, and the experience and coin rewards. Its buttons raise
 * OnLoadButtonClicked or OnHelpButtonClicked with the slot. Clicking the background only
 * deactivates the panel.
 */
using System;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class StallDialogLoadCallHelpView : MonoBehaviour {
  public event Action<StallSlot> OnLoadButtonClicked;
  public event Action<StallSlot> OnHelpButtonClicked;

  [SerializeField]
  UIButton _load;
  [SerializeField]
  UIButton _askForHelp;
  [SerializeField]
  GameObject _askHelped;
  [SerializeField]
  UISprite _res;
  [SerializeField]
  RequirementHaveOrHaveNotView _amount;
  [SerializeField]
  UILocalize _title;
  [SerializeField]
  UIButton _closeBG;
  [SerializeField]
  UILabel _expRewardAmount;
  [SerializeField]
  UILabel _coinRewardAmount;

  StallSlot _slot;

  void Awake() {
    _load.onClick.Clear();
    _load.onClick.Add(new EventDelegate(HandleOnLoadButtonClicked));
    _closeBG.onClick.Clear();
    _closeBG.onClick.Add(new EventDelegate(HandleOnCloseButtonClicked));
    _askForHelp.onClick.Clear();
    _askForHelp.onClick.Add(new EventDelegate(HandleOnHelpButtonClicked));
  }

  public void SetView(StallSlot slot) {
    _slot = slot;
    _res.SetSprite(slot.Toll.GetPrefabForUIName());
    // The owned amount is shown against the toll's required Count.
    int have = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(slot.Toll, true);
    _amount.SetValue(have, slot.Toll.Count);
    _title.SetKey(slot.Toll.GetName());
    // The help button shows only if this slot has not asked yet and no slot in its line has,
    // according to the order in Toolbox's dynamic data. The _askHelped marker shows when this slot
    // has asked.
    _askForHelp.gameObject.SetActive(!slot.HelpRequested && Toolbox.Instance.DynamicData.StallItem.Order.CanCallHelpOnSlot(slot));
    _askHelped.SetActive(slot.HelpRequested);

    var coinType = Toolbox.Instance.AdminData.ResourceTypes.CoinsType;
    var expType = Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType;
    // Takes the first reward whose resource type equals coins or experience; rewards without a
    // resource type are skipped.
    var coinReq = slot.Reward.Find(r => r.ResourceType != null && r.ResourceType.Equals(coinType));
    var expReq = slot.Reward.Find(r => r.ResourceType != null && r.ResourceType.Equals(expType));

    // "{0:n0}" adds group separators and drops decimals, so 12500 shows as "12,500" in an English
    // culture. A missing reward only logs a debug message, and the label keeps its previous text.
    if (expReq != null) {
      _expRewardAmount.text = string.Format("{0:n0}", expReq.Count);
    } else {
      SystemInformationController.Debug("Experience req must be rewards", false);
    }
    if (coinReq != null) {
      _coinRewardAmount.text = string.Format("{0:n0}", coinReq.Count);
    } else {
      SystemInformationController.Debug("Coins req must be rewards", false);

    }
  }

  void HandleOnLoadButtonClicked() {
    if (OnLoadButtonClicked != null) {
      OnLoadButtonClicked(_slot);
    }
  }

  void HandleOnHelpButtonClicked() {
    if (OnHelpButtonClicked != null) {
      OnHelpButtonClicked(_slot);
    }
  }

  void HandleOnCloseButtonClicked() {
    gameObject.SetActive(false);
  }

  /// <summary>
  /// Disables the load and help buttons; the background close stays active.
  /// </summary>
  public void Block(bool shouldBeBlocked) {
    _load.EnableButton(shouldBeBlocked == false);
    _askForHelp.EnableButton(shouldBeBlocked == false);
  }
}
