using Assets.Entities;
using UnityEngine;


public class WheelOfFortuneDialogView : DialogView
{
    [Header("Buttons")]
    /// <summary>
    /// Object with buttons
    /// </summary>
    public GameObject RotateButtons;
    /// <summary>
    /// Button to roll for free
    /// </summary>
    public UIButton RotateForFreeButton;
    /// <summary>
    /// Button to roll for payment
    /// </summary>
    public UIButton RotateForPaymentButton;
    /// <summary>
    /// Button to accept purchase for rolling
    /// </summary>
    public UIButton RotateForPaymentAcceptButton;
    /// <summary>
    /// Button to collect reward
    /// </summary>
    public UIButton CollectRewardButton;
    /// <summary>
    /// Label above the retry button to show payment
    /// </summary>
    public UILabel CostOfRotateLabel;

    [Header("Effects")]
    /// <summary>
    /// Center reward effect
    /// </summary>
    public GameObject CenterRewardEffect;
    /// <summary>
    /// Cell reward effect
    /// </summary>
    public UISprite CellRewardEffect;

    [Header("Character")]
    /// <summary>
    /// Reference to character
    /// </summary>
    public UITexture CharacterTexture;
    /// <summary>
    /// Phrase of halper
    /// </summary>
    public UILocalize CharacterPhrase;

    [Header("Jackpots")]
    /// <summary>
    /// Jackpot for one star
    /// </summary>
    public GameObject Jackpot1Star;
    /// <summary>
    /// Text with reward for jackpot of one star
    /// </summary>
    public UILabel Jackpot1StarRewardLabel;
    /// <summary>
    /// Jackpot for two stars
    /// </summary>
    [Space(10)]
    public GameObject Jackpot2Star;
    /// <summary>
    /// Text with reward for jackpot of two stars
    /// </summary>
    public UILabel Jackpot2StarRewardLabel;
    /// <summary>
    /// Jackpot for three stars
    /// </summary>
    [Space(10)]
    public GameObject Jackpot3Star;
    /// <summary>
    /// Text with reward for jackpot of three stars
    /// </summary>
    public UILabel Jackpot3StarRewardLabel;

    [Header("Timer")]
    /// <summary>
    /// Game object with timer component
    /// </summary>
    public GameObject Timer;
    /// <summary>
    /// Timer for the end of session
    /// </summary>
    public UILabel TimeToLeaveLabel;

    [Header("Other")]
	/// <summary>
	/// Object to create wheel from
	/// </summary>
	public GameObject WheelObjectToRotate;
    /// <summary>
    /// Empty object for data creating and sizing
    /// </summary>
    public GameObject WheelParentForData;
    /// <summary>
    /// Easing curve of wheel rotation
    /// </summary>
    public AnimationCurve WheelRotationEasing;
}
