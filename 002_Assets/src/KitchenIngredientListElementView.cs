/*
 * A clickable ingredient slot that shows a resource's icon and, optionally, its count, and reports
 * the stored ResourceItem when clicked.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenIngredientListElementView : MonoBehaviour
{
  [SerializeField]
  private UIButton _button;
  [SerializeField]
  private UILabel _amountLabel;

  public event Action<ResourceItem> OnResourceClicked;

  private EventDelegate _onResourceClickedDelegate;

  private void Awake()
  {
    KitchenDialogView.SetSingleButtonDelegate(_button.onClick, ref _onResourceClickedDelegate, HandleOnResourceClicked);
  }

  public ResourceItem ResourceItem { get; private set; }

  public void SetResource(ResourceItem item, bool showAmount = true)
  {
    // A null item is stored, but the label and sprite keep showing the previous resource.
    ResourceItem = item;
    if (item != null)
    {
      _amountLabel.gameObject.SetActive(showAmount);
      if (showAmount)
      {
        _amountLabel.text = item.Count.ToString();
      }
      UISprite sprite = _button.GetComponent<UISprite>();
      if (sprite != null)
      {
        // The same sprite name is used for all four button states, so hovering or pressing doesn't
        // swap the icon.
        _button.SetButtonSprite(item.ResourceType.PrefabForUIName, item.ResourceType.PrefabForUIName, item.ResourceType.PrefabForUIName, item.ResourceType.PrefabForUIName);
        sprite.SetSprite(item.ResourceType.PrefabForUIName);
      }
    }
  }

  private void HandleOnResourceClicked()
  {
    if (OnResourceClicked != null)
    {
      // Reports the stored item, which is null if the last SetResource call passed null.
      OnResourceClicked(ResourceItem);
    }
  }
}
