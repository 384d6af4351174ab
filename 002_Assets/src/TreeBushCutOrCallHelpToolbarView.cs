using UnityEngine;

/// <summary>
/// Этот класс содержит в себе все элементы интерфейса тулбара, который выдается при Tap на дерево/куст
/// TreeBushCutOrCallHelpToolbarController
/// </summary>

public class TreeBushCutOrCallHelpToolbarView : MonoBehaviour
{
    [Header("Common")]
    public UILocalize TitleLabel;
    public UILabel TimerLabel;
    public UILabel RewardLabel;

    [Header("View Variants")]
    public GameObject OneButtonPanel;
    public Transform PivotForOneButtonPanel;
    public GameObject TwoButtonPanel;
    public Transform PivotForTwoButtonPanel;

    [Header("One Buttons panel")]
    public UIButton CutTreeButtonOB;
    public UILabel AmountLabelOB;
    public UISprite RequirementSpriteOB;

    [Header("Two Buttons panel")]
    public UIButton CutTreeButtonTB;
    public UILabel AmountLabelTB;
    public UISprite RequirementSpriteTB;
    public UIButton CallHelpButton;
}
