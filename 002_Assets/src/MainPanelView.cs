/*
 * Holds main-panel references: the resizable panel, pivots that other controllers position
 * against, money and crystal panels, special buttons, the offer panel and the friends button view.
 */
using Assets.Entities;
using UnityEngine;

public class MainPanelView : MonoBehaviour
{
    [Header("Common")] public UIPanel ResizableMainPanel;

    [Header("Special pivots for panels")] 
    public Transform ExpiriencePivotPoint;
    public Transform HiddenPivotForAbovePanels;
    /// <summary>
    /// QuestPanelController copies this pivot's localPosition onto its quest icon grid.
    /// </summary>
    public Transform QuestGridPivotPoint;

    [Header("Static panels")] 
    public MainPanelStaticPanelView MoneyPanel;
    public MainPanelStaticPanelView CrystalsPanel;

    [Header("Special buttons")] 
    public UIButton ChatButton;
    public UIButton SettingsButton;
    public UIButton KongregateButton;
    public UIButton FriendsDialogButton;

    [Header("Special simple panels")]
    public MainPanelOfferView BuyOfferPanel;
    

    [Header("Other")]
    public FriendsMainPanelButtonView FriendsButtonView;
}
