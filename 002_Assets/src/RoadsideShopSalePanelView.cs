/*
 * Holds the widget references for the sale panel: item icon and title, count and price steppers,
 * send button, advert switch and speed-up button. Its only behaviour is resetting the speed-up
 * confirmation when the panel is disabled.
 */
using UnityEngine;

public class RoadsideShopSalePanelView : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Title;

    public UIButton CountMinus;
    public UIButton CountPlus;
    public UIButton CostMinus;
    public UIButton CostPlus;
    public UIButton SendButton;

    public UILabel Count;
    public UILabel Cost;

    public RoadsideShopEnableAdvertSliderButtonView AdvertSwitcher;
    public Assets.Entities.ButtonWithConfirmationAndCost SpeedUpButton;

    public UILabel TimeLeftForAdvertLabel;
    public UILabel TimeLotWillBeAdvertised;

    public GameObject AdvSwitcherStuff;
    public GameObject AdvSpeedUpStuff;

    /// <summary>
    /// Clearing the flag keeps a pending speed-up confirmation from reappearing the next time the
    /// panel is shown.
    /// </summary>
    private void OnDisable()
    {
        SpeedUpButton.IsConfirmationActive = false;
    }
}
