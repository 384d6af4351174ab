/*
 * Shown while the merchant has not yet arrived. It counts down to the order's arrival and shows
 * the crystal cost of making the merchant come at once. It also previews the tolls of every slot
 * in all three lines, using a fixed pool of list items. The speed-up click is forwarded as
 * OnSpeedUpButtonClicked, and OnShowOtter lets another component fill the character texture.
 */
using System;
using Assets.Common;
using UnityEngine;
using System.Collections.Generic;
using Assets.Entities;
using RPTest;

public class StallDialogNoMerchantView : MonoBehaviour {
  public event Action<UITexture> OnShowOtter;
  public event Action OnSpeedUpButtonClicked;

  [SerializeField]
  ButtonWithConfirmationAndCost _speedUpButton;
  [SerializeField]
  UITexture _otter;
  [SerializeField]
  UILabel _crystallAmount;
  [SerializeField]
  UILabel _timer;
  [SerializeField]
  UIGrid _elementsGrid;

  List<KitchenIngredientListElementView> _itemsToCome;
  RPTest.TimerMonoRoutine _timerObject;

  void Awake() {
    _speedUpButton.onClick.Clear();
    _speedUpButton.onClick.Add(new EventDelegate(HandleOnSpeedUpButtonClicked));

    _itemsToCome = new List<KitchenIngredientListElementView>();
    // Collects every list element under the grid, inactive ones included, once. SetView reuses
    // them as a fixed pool.
    _elementsGrid.GetComponentsInChildren(true, _itemsToCome);
  }

  void OnDisable() {
    if (_timerObject != null) {
      _timerObject.Stop();
      _timerObject = null;
    }
  }

  public void SetView(StallOrder order) {
    // Stops the previous countdown so repeated SetView calls do not leave several timers writing
    // the label.
    if (_timerObject != null) {
      _timerObject.Stop();
      _timerObject = null;
    }

    int timeLeft = order.OrderArrivalTime - TimeUtils.CalculateNowTime();
    // Recomputes the time left on each tick and stops once the arrival time is reached.
    _timerObject = new TimerMonoRoutine(1f, () => {
      _timer.text = TimeUtils.FormatTime(order.OrderArrivalTime - TimeUtils.CalculateNowTime(), ShowElementsForTime.Minutes, true, " ");
    }, this, () => (order.OrderArrivalTime - TimeUtils.CalculateNowTime() <= 0));
    _timerObject.Start();

    // The cost shown is the Count of the stall type's instant-arrival toll.
    _crystallAmount.text = Toolbox.Instance.AdminData.StallType.TollForMerchantToComeInstantly.Count.ToString();

    // Hides the whole pool first, so items left from a previous order do not stay visible.
    if (_itemsToCome != null) {
      foreach (var itemToCome in _itemsToCome) {
        itemToCome.gameObject.SetActive(false);
      }
    } else {
      SystemInformationController.Debug("_itemsToCome are NULL");
    }

    var needs = new List<Requirement>();

    for (int i = 0; i < order.Line1.Count; i++) {
      needs.Add(order.Line1[i].Toll);
    }

    for (int i = 0; i < order.Line2.Count; i++) {
      needs.Add(order.Line2[i].Toll);
    }

    for (int i = 0; i < order.Line3.Count; i++) {
      needs.Add(order.Line3[i].Toll);
    }

    // Sorts by Element in ascending order; the subtraction gives the comparison its sign.
    needs.Sort((a, b) => {
      return a.Element - b.Element;
    });

    // Shows no more tolls than there are pool items. For example, 9 tolls with 6 items shows the
    // first 6 by element.
    for (int i = 0; i < needs.Count && i < _itemsToCome.Count; i++) {
      var need = needs[i];
      _itemsToCome[i].gameObject.SetActive(true);
      _itemsToCome[i].SetResource(new ResourceItem() {
        ResourceType = need.ResourceType,
        Count = need.Count
      });
    }

    // Regrids after item visibility has been toggled.
    _elementsGrid.repositionNow = true;

    if (OnShowOtter != null) {
      OnShowOtter(_otter);
    }
  }

  void HandleOnSpeedUpButtonClicked() {
    if (OnSpeedUpButtonClicked != null) {
      OnSpeedUpButtonClicked();
    }
  }

  public void Block(bool shouldBeBlocked) {
    _speedUpButton.EnableButton(!shouldBeBlocked);
  }
}
