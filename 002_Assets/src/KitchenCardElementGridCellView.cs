/*
 * A recipe card cell for one required element: its icon, how many the player has against how many
 * are needed, and a check mark once the need is met.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenCardElementGridCellView : MonoBehaviour
{
    [SerializeField]
    private UISprite _elementIcon;

    [SerializeField]
    private GameObject _check;

    private Assets.Common.RequirementHaveOrHaveNotView _textFormat;

    public void SetView(KitchenRecipeCellItem cellItem, KitchenRecipeCellType cellType)
    {
        _elementIcon.SetSprite(cellType.Toll.GetPrefabForUIName());

        int haveCount = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Find(cellType.Toll.ResourceType).Count;
        int needCount = cellType.Toll.Count;

        // The text component is fetched from this object on the first SetView and reused
        // afterwards.
        if (_textFormat == null)
        {
            _textFormat = GetComponent<Assets.Common.RequirementHaveOrHaveNotView>();
        }
        _textFormat.SetValue(haveCount, needCount);
        // For example, have 3 and need 3 shows the check; have 2 hides it.
        _check.SetActive(haveCount >= needCount);
    }
}
