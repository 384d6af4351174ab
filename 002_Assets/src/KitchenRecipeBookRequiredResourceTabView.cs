/*
 * Shows one required resource as its icon plus the owned amount against the required count; the
 * owned amount is read from the requirements manager on each SetView.
 */
using Assets.NGUIUtils;
using Assets.Entities;
using UnityEngine;

public class KitchenRecipeBookRequiredResourceTabView : MonoBehaviour
{
    [SerializeField]
    private UISprite _resIcon;
    [SerializeField]
    private Assets.Common.RequirementHaveOrHaveNotView _labeledScript;

    public void SetView(Requirement reqHaveToHave)
    {           
        _resIcon.SetSprite(reqHaveToHave.GetPrefabForUIName());

        int haveCount = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(reqHaveToHave, true);
        _labeledScript.SetValue(haveCount, reqHaveToHave.Count);
    }
}
