/*
 * Fills one reward cell with the reward's icon and count. It tints the holder with the done or
 * not-done color, and shows a second holder with the same tint only for the first cell.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class QuestRewardBigCellView : MonoBehaviour
{
    [SerializeField]
    private UISprite _holder;

    [SerializeField]
    private UISprite _holderFirst;

    [SerializeField]
    private UISprite _icon;

    [SerializeField]
    private UILabel _amountLabel;

    private Color _notDoneColor = default(Color).FromHex("FDA0A0FF");
    private Color _doneColor = default(Color).FromHex("A3FDA0FF");

    public void SetView(Requirement reward, bool done, bool first)
    {
        _icon.SetSprite(reward.GetPrefabForUIName());
        _amountLabel.text = reward.Count.ToString();
        Color color = done ? _doneColor : _notDoneColor;
        _holder.color = color;
        // When first is false, the extra holder is hidden and its color is left as it was.
        _holderFirst.gameObject.SetActive(first);
        if (first)
        {
            _holderFirst.color = color;
        }
    }
}
