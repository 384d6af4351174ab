/*
 * Inspector references for the market pop-up's buttons, product grid and player details.
 */
using UnityEngine;

public class MarketPopUpPanelView : MonoBehaviour {
    public UIButton CloseButton;
    public UIGrid ProductGrid;
    public UIButton VisitButton;
    public UILabel PlayerName;
    public UITexture PlayerIcon;
}
