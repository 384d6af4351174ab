/*
 * One clickable resource entry in the kitchen's bottom grid. SetResource stores the item, shows
 * its count and uses its UI name as the sprite for every button state. A click raises
 * OnResourceClicked with the stored item.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenElementListElementView : MonoBehaviour
{
    [SerializeField]
    UIButton _button;
    [SerializeField]
    UILabel _amountLabel;
    public event Action<ResourceItem> OnResourceClicked;

    public ResourceItem ResourceItem { get; private set; }

    void Awake()
    {
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(HandleOnResourceClicked));
    }

    public void SetResource(ResourceItem item)
    {
        ResourceItem = item;
        // A null item is still stored, but the label and sprite keep their previous values.
        if (item != null)
        {
            _amountLabel.text = item.Count.ToString();

            UISprite sprite = _button.GetComponent<UISprite>();
            if (sprite != null)
            {
                _button.SetButtonSprite(item.ResourceType.PrefabForUIName, item.ResourceType.PrefabForUIName, item.ResourceType.PrefabForUIName, item.ResourceType.PrefabForUIName);
                sprite.SetSprite(item.ResourceType.PrefabForUIName);
            }
        }
    }

    void HandleOnResourceClicked()
    {
        if (OnResourceClicked != null)
        {
            OnResourceClicked(ResourceItem);
        }
    }
}
