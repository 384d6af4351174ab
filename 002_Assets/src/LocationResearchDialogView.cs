/*
 * Component holding the widgets, grids, timer and buttons of the location research dialog,
 * including the general drop area for characters.
 */
using UnityEngine;

public class LocationResearchDialogView : MonoBehaviour
{
    public UIButton CloseButton;

    public UIWidget BuyMissingResources;
    public UIWidget StartResearch;

    public UIGrid Charaсters;
    public UIGrid Rewards;
    public UIGrid Requirements;
    public UIGrid SelectedCharacters;
    public UIGrid ResearchButtons;
    public UIWidget GeneralDropContainer;
    public UILabel Timer; 

    public UILocalize Title;
}
