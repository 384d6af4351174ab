/*
 * Forwards clicks on the item's button to the OnClickItem event; the button listener is added in
 * Start.
 */
using System;
using UnityEngine;

public class LevelUpDialogItemBehaviour : MonoBehaviour
{
    public UISprite ItemSprite;
    public UILabel ItemName;
    public UIButton ItemButton;

    public event Action OnClickItem;

    private void Start()
    {
        ItemButton.onClick.Add(new EventDelegate(ClickItem));
    }

    private void ClickItem()
    {
        OnClickItem();
    }
}
