/*
 * Holds the roadside shop dialog's widget references and keeps the advert cooldown label and the
 * speed-up cost current. UpdateTimerAndStartRoutine writes the remaining cooldown once and stops
 * any earlier timer. Then, unless friend mode is on and while cooldown remains, it starts a
 * TimerMonoRoutine that rewrites the label and recalculates the boost cost from the same shop
 * item. OnDisable stops that routine and clears the speed-up button's confirmation flag, so the
 * dialog can be reopened and the method called again without two timers writing the same label.
 */
using Assets.Common;
using Assets.Entities;
using RPTest;
using UnityEngine;

public class RoadsideShopDialogView : DialogView
{
    [Header("Common")]
    public UIGrid ResourceGrid;
    public RoadsideShopPopUpPanelView PopUpPanel;
    public GameObject ReviewPanel;
    public RoadsideShopCleanPanelView SettingsPanel;

    [Header("Advertising")]
    public ButtonWithConfirmationAndCost SpeedUpNextAdvButton;
    public UILabel TimeLeftBeforeNextAdvert;
    public GameObject CanAdvertState;
    public UILabel TimeToAdvertizeLabel;
    public GameObject CannotAdvertState;

    public Transform AdvertMedalAnchor;
    public GameObject AdvertMedalArrow;

    [Space]
    public GameObject AdvertStuffParent;

    public GameObject SocialStuffParent;

    [Header("Friends Top")]
    public GameObject ShopOwnerFriendObject;

    public UIWidget ShopOwnerFriendAvatarPivot;

    [Header("Socials")]
    [Space(-10)]
    [Header("Facebook")]
    public UIButton ProfileFacebookButton;

    public GameObject ProfileFacebookRewardObject;
    public UISprite ProfileFacebookRewardCurrencyIcon;
    public UILabel ProfileFacebookRewardCount;
    public UILocalize ProfileFacebookStatusLabel;

    [Space(-10)]
    [Header("Kongregate")]
    public UIButton ProfileKongregateButton;

    public GameObject ProfileKongregateRewardObject;
    public UISprite ProfileKongregateRewardCurrencyIcon;
    public UILabel ProfileKongregateRewardCount;
    public UILocalize ProfileKongregateStatusLabel;

    [Header("FriendsBottom")]
    public GameObject FriendsObject;

    [Space(-10)]
    [Header("Left")]
    public GameObject LeftFriendObject;

    public UIButton LeftScrollFriendButton;
    public UIWidget LeftFriendAvatarPivot;

    [Space(-10)]
    [Header("Right")]
    public GameObject RightFriendObject;

    public UIButton RightScrollFriendButton;
    public UIWidget RightFriendAvatarPivot;

    /// <summary>
    /// Null whenever no countdown is running; it is set only in UpdateTimerAndStartRoutine and
    /// cleared there and in OnDisable.
    /// </summary>
    private TimerMonoRoutine _timeLeftToAdvertTimer;

    public void UpdateTimerAndStartRoutine()
    {
        var roadsideShopItem = Toolbox.Instance.DynamicData.RoadsideShopItem;
        // Written before the early return so the label is right even in friend mode or when
        // cooldown is already zero, where no timer is created.
        TimeLeftBeforeNextAdvert.text = TimeUtils.FormatTime(roadsideShopItem.TimeLeftToCooldownAdvert, 2, true, " ");
        // Stopping the previous routine first lets this method be called repeatedly without
        // stacking timers on the label and cost.
        if (_timeLeftToAdvertTimer != null)
        {
            _timeLeftToAdvertTimer.Stop();
            _timeLeftToAdvertTimer = null;
        }

        bool friendModeActive = Toolbox.Instance.isFriendModeActive;
        // In friend mode the label keeps the single value written above, with no ticking and no
        // cost refresh.
        if (friendModeActive)
        {
            return;
        }

        if (roadsideShopItem.TimeLeftToCooldownAdvert > 0)
        {
            // The delegates capture roadsideShopItem and read TimeLeftToCooldownAdvert afresh on
            // each call, so the label and cost follow the shop item's own countdown. The last
            // argument becomes true once cooldown is zero or less.
            _timeLeftToAdvertTimer = new TimerMonoRoutine(1, delegate
                {
                    TimeLeftBeforeNextAdvert.text =
                    TimeUtils.FormatTime(roadsideShopItem.TimeLeftToCooldownAdvert, 2, true, " ");
                    // The cost is derived from the remaining seconds, so it is recalculated on
                    // each tick and not cached.
                    SpeedUpNextAdvButton.Cost =
                    Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(roadsideShopItem
                        .TimeLeftToCooldownAdvert);
                },
                this, () => roadsideShopItem.TimeLeftToCooldownAdvert <= 0);
            _timeLeftToAdvertTimer.Start();
        }
    }

    private void OnDisable()
    {
        if (_timeLeftToAdvertTimer != null)
        {
            _timeLeftToAdvertTimer.Stop();
            _timeLeftToAdvertTimer = null;
        }
        // Clearing the flag keeps a half-finished speed-up confirmation from showing when the
        // dialog is opened again.
        SpeedUpNextAdvButton.IsConfirmationActive = false;
    }
}
