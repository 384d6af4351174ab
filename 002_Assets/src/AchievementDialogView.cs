/*
 * Drives the achievement list in a dialog: a recycling scroll view fills a pool of six item
 * widgets from AchievementElements. For each item it picks a three-level or one-level layout and
 * one of three states: reward ready, completed, or still in progress. Each filled widget gets
 * fresh claim and share click handlers bound to its item. Claiming pays out the rewards of the
 * claimed level through drop animations, marks the item claimed, informs the server, updates
 * stars, progress and buttons, asks the Parent controller to refill the dialog, and sends an
 * analytics event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Common;
using Assets.Entities;
using Assets.GUIUtils;
using Assets.NGUIUtils;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Holds references to the dialog's tab buttons, their labels, the overall progress label and the
/// scroll view.
/// </summary>
public class AchievementDialogView : DialogView
{
    public UIButton InProcessTab;
    public UIButton CompletedTab;

    public UILabel InProcessLabel;
    public UILabel CompletedLabel;

    public UILabel ProgressScoreLabel;
    public UIScrollView AchievementScrollView;
}

public class InfiniteAchievementScrollView : InfiniteScrollView
{
    /// <summary>
    /// Source list shown by the scroll view; content indexes passed to FillWidget address it, and
    /// the scroll limits compare against its Count.
    /// </summary>
    public List<AchievementItem> AchievementElements;
    /// <summary>
    /// Controller that receives score drop controllers, the FillAchievement collect callback and
    /// the FillDialog refresh after a claim.
    /// </summary>
    public AchievementDialogController Parent;
    /// <summary>
    /// Localization key put on the description label once every level of an achievement is claimed.
    /// </summary>
    public const string KeyForCompleteAchievement = "Text_achiev_1";
    private const int _starRealCountOfWidget = 6;

    /// <summary>
    /// Prefab name and pool sizes are set before base.Init() so the base sees them when it runs;
    /// the pool holds six widgets and six are visible at a time.
    /// </summary>
    [ContextMenu("Init")]
    public override void Init()
    {
        _prefabName = "AchievementDialogItem";
        OneTimeWidgetsCountVisible = 6;
        RealCountOfWidgets = 6;

        base.Init();
    }

    /// <summary>
    /// Fills the pooled widget for a content index and reports whether an item exists for it; false
    /// means the index lies past the end of AchievementElements.
    /// </summary>
    protected override bool FillWidget(int indexOfWidgetToFill)
    {
        // Negative indexes wrap around the list: with 5 elements, -1 gives ((-1 % 5) + 5) % 5 = 4.
        // An empty list maps to 0, which then fails the Count check below. Non-negative indexes
        // are used as they are.
        int modOfIndex = indexOfWidgetToFill < 0
            ? (AchievementElements.Count > 0 ? ((indexOfWidgetToFill % AchievementElements.Count) + AchievementElements.Count) % AchievementElements.Count : 0)
            : indexOfWidgetToFill;
        bool isFilled = AchievementElements.Count > modOfIndex;

        if (isFilled)
        {
            AchievementItem achievementItem = AchievementElements[modOfIndex];

            AchievementType type = achievementItem.AchievementType;

            // The widget slot is picked from the index modulo the six pooled widgets, so indexes 2
            // and 8 both pass 2 to GetModuleOfOffset and share a slot.
            GameObject wid = _widgets[GetModuleOfOffset(indexOfWidgetToFill%RealCountOfWidgets)];

            AchievementDialogItemView achievementDialogItemScript =
                wid.GetComponent<AchievementDialogItemView>();

            //сбрасывание состояния виджета
            achievementDialogItemScript.ShareButton.gameObject.SetActive(false);
            // Widgets are reused for different items, so the parts a previous item may have
            // toggled are put back to the in-progress default before the layout methods adjust
            // them.
            achievementDialogItemScript.ClaimButton.gameObject.SetActive(true);
            achievementDialogItemScript.ClaimStateObjects.SetActive(false);
            achievementDialogItemScript.Reward.SetActive(true);

            achievementDialogItemScript.ShareStateObjects.SetActive(false);
            achievementDialogItemScript.ProgressBar.gameObject.SetActive(true);

            // Filled stars are switched off here; the layout methods relight only the earned ones.
            for (int i = 0; i < achievementDialogItemScript.LevelStars.Length; i++)
            {
                achievementDialogItemScript.LevelStars[i].SetActive(false);
            }

            //--------------------------------Компановка-------------------------------------------

            if (type.Levels.Count == 3)
            {
                // Level counts other than 3 and 1 get no layout step.
                FillThreeLevelAchievement(achievementItem, achievementDialogItemScript);
            }
            else if (type.Levels.Count == 1)
            {
                FillOneLevelAchievement(achievementItem, achievementDialogItemScript);
            }


            UILocalize labelLocalize = achievementDialogItemScript.TitleLabel.GetComponent<UILocalize>();

                // The title names the next level to claim and stays on the last level once all are
                // claimed. For example, with 3 levels, ClaimedLevel 1 shows Levels[1].Name and
                // ClaimedLevel 3 shows Levels[2].Name.
                labelLocalize.key =
                    achievementItem.ClaimedLevel >= type.Levels.Count ? type.Levels.Last().Name : type.Levels[achievementItem.ClaimedLevel].Name;
            // Turning the UILocalize off and on again makes it apply the key just set to the
            // label.
            labelLocalize.enabled = false;
            labelLocalize.enabled = true;

            // Handlers are cleared before adding because the widget may still carry delegates
            // bound to the item it showed before.
            achievementDialogItemScript.ClaimButton.onClick.Clear();

            achievementDialogItemScript.ShareButton.onClick.Clear();

            // The lambda captures this item and widget, so a click claims the item that was shown
            // when the widget was last filled.
            achievementDialogItemScript.ClaimButton.onClick.Add(new EventDelegate(() =>
            {
                GetReward(achievementItem, achievementDialogItemScript);
            }));

            achievementDialogItemScript.ShareButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                // Share texts come from the type's share name and description keys, or from
                // default keys when those are empty. Each localized format string gets the last
                // level's localized name as its argument. An empty picture link falls back to a
                // fixed default image.
                Toolbox.Instance.AllSocialNetworksManager.FacebookManager.API_ShareEvent(
                    string.Format(Localization.Get(string.IsNullOrEmpty(type.ShareName)
                           ? "share_achievement_completed_default_name"
                           : type.ShareName, true),

                        Localization.Get(type.Levels.Last().Name, true)),

                    string.Format(Localization.Get(string.IsNullOrEmpty(type.ShareDescription)
                           ? "share_achievement_completed_default_description"
                           : type.ShareDescription, true), Localization.Get(type.Levels.Last().Name, true)),

                    string.IsNullOrEmpty(type.SharePictureLink)
                        ? "http://share-host.example/share/find_new_achievement.jpg"
                        : type.SharePictureLink);
            }));
        }

        return isFilled;
    }

    /// <summary>
    /// Pays out the rewards of the level at ClaimedLevel, then brings the widget and the dialog up
    /// to date. Nothing happens when ClaimedLevel is negative or every level is already claimed.
    /// </summary>
    void GetReward(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        AchievementType type = achievmentItem.AchievementType;
        int achievievmentItemClaimedlevel = achievmentItem.ClaimedLevel;
        if (achievievmentItemClaimedlevel>=0 && achievievmentItemClaimedlevel < type.Levels.Count)
        {
            AchievementLevel level = type.Levels[achievievmentItemClaimedlevel];

            for (int indexOfReward = 0; indexOfReward < level.RewardResources.Count; indexOfReward++)
            {
                Requirement rew = level.RewardResources[indexOfReward];

                // The drop animation starts at the widget icon matching the reward: crystal,
                // experience or score subtype of a RESOURCE reward. Any other reward starts from
                // the world origin.
                Vector3 posClaimIcon = Vector3.zero;;

                if (rew.Type == RequirementType.RESOURCE)
                {
                    if (rew.ResourceType.GenesisType == ResourceSubtypes.CRYSTAL_RESOURCE)
                    {
                        posClaimIcon = achievmentDialogItemScript.CrystalIcon.gameObject.transform.position;
                    }
                    else if (rew.ResourceType.GenesisType == ResourceSubtypes.EXPERIENCE_RESOURCE)
                    {
                        posClaimIcon = achievmentDialogItemScript.ExpIcon.gameObject.transform.position;
                    }
                    else if (rew.ResourceType.GenesisType == ResourceSubtypes.SCORE_RESOURCE)
                    {
                        posClaimIcon = achievmentDialogItemScript.ScoreIcon.gameObject.transform.position;
                    }
                }


                //Анимации выпадающих иконок наград

                if (rew.ResourceType.GenesisType == ResourceSubtypes.SCORE_RESOURCE)
                {
                    // Score rewards are not collected here: a drop controller is created, filled
                    // with the reward's prefab and count, and handed to Parent together with the
                    // reward.
                    RequirementDropController dropController =
                        Toolbox.Instance.RequirementsManager.CreateDroppingController(posClaimIcon, false);

                    dropController.Fill(rew.GetPrefabForUIName(), rew.Count.ToString());

                    Parent.SetDropControllerForFarmScore(dropController, rew);
                }
                else
                {
                    //Зачисление наград
                    Toolbox.Instance.RequirementsManager.DropAndCollect(rew, posClaimIcon, false, Parent.FillAchievement);
                }
            }

            // Claim runs after the payout loop, which read its level using the pre-claim
            // ClaimedLevel; AddStar, ChangeProgress and the completion check below read the value
            // after Claim.
            achievmentItem.Claim();
            // Reports the claimed achievement's Id to the server.
            Toolbox.Instance.PlayerObserverData.AchievementItems.CollectRewardAchievementQueryToServer(achievmentItem.Id);

            AddStar(achievmentItem, achievmentDialogItemScript);

            ChangeProgress(achievmentItem, achievmentDialogItemScript);

            // With no level left to claim, the widget switches to the completed state: completion
            // text and share button shown, reward and claim parts hidden.
            if (achievmentItem.ClaimedLevel >= type.Levels.Count)
            {
                UILocalize labelLocalize = achievmentDialogItemScript.DescriptionLabel.GetComponent<UILocalize>();
                labelLocalize.key = KeyForCompleteAchievement;
                labelLocalize.enabled = false;
                labelLocalize.enabled = true;

                achievmentDialogItemScript.Reward.SetActive(false);
                achievmentDialogItemScript.ShareButton.gameObject.SetActive(true);
                achievmentDialogItemScript.ClaimButton.gameObject.SetActive(false);
                achievmentDialogItemScript.ClaimStateObjects.SetActive(false);
                
            }

            Toolbox.Instance.MusicManager.AudioController.PlaySound("Knob");

        
            Toolbox.Instance.DynamicData.AchievementRoomItem.UpdateDoorState();

            // Claim button and its highlight follow CurrentLevelCanBeRewarded as it stands after
            // the claim, so a further pending level keeps them on.
            achievmentDialogItemScript.ClaimButton.EnableButton(achievmentItem.CurrentLevelCanBeRewarded);
            achievmentDialogItemScript.ClaimStateObjects.SetActive(achievmentItem.CurrentLevelCanBeRewarded);

            // Parent refills the whole dialog after the widget-level updates.
            Parent.FillDialog();


            #region Analytics

            // Reward names and counts of the claimed level are turned by AnalyticManager into
            // crystal and elixir deltas plus a source list, sent as an economy transaction event.
            int crystalsDelta, elixirDelta;
            List<KeyValuePair<string, int>> rewards = new List<KeyValuePair<string, int>>();
            foreach (Requirement reward in level.RewardResources)
            {
                rewards.Add(new KeyValuePair<string, int>(reward.GetName(), reward.Count));
            }
            string[] sources = AnalyticManager.GetDeltaResources(rewards, out crystalsDelta, out elixirDelta);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.type.ToString(),
                    AnalyticEventType.AchievementAction.ToString()),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.subtype.ToString(),
                    AnalyticEventSubtype.AchievementRewardClaimed.ToString()),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.item_id.ToString(),
                    null),
                new KeyValuePair<string, object>(
                   AnalyticEventParamNames.time_left.ToString(), 0),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.hard_currency_change.ToString(),
                    crystalsDelta),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.soft_currency_change.ToString(),
                    elixirDelta),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.resources_summary.ToString(),
                    sources),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.context_of_offer.ToString(),
                    "Achievement"));

            #endregion


        }
    }

    /// <summary>
    /// Updates the progress bar for the level now at ClaimedLevel, or hides it and shows the share
    /// objects once all levels are claimed.
    /// </summary>
    private void ChangeProgress(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        AchievementType type = achievmentItem.AchievementType;
        int levelStateOfStar = achievmentItem.ClaimedLevel;

        if (levelStateOfStar >= type.Levels.Count)
        {
            achievmentDialogItemScript.ProgressBar.gameObject.SetActive(false);
            achievmentDialogItemScript.ShareStateObjects.gameObject.SetActive(true);
        }
        else
        {
            // Bar and label measure Progress against that level's activity count; Progress 1500 of
            // 2000 gives a label such as 1,500/2,000, with N0 grouping by current culture.
            int maximalProgressLevel = type.Levels[levelStateOfStar].CountOfActivities;

            //Progress Bar
            achievmentDialogItemScript.ProgressBar.value = achievmentItem.Progress/maximalProgressLevel;
            achievmentDialogItemScript.ProgressLabel.text = achievmentItem.Progress.ToString("N0") + "/" + maximalProgressLevel.ToString("N0");
        }
    }

    /// <summary>
    /// Lights and bump-animates the star for the claimed level. Three-level items use
    /// LevelStars[ClaimedLevel - 1] with the value read after Claim, so ClaimedLevel 2 lights
    /// LevelStars[1]. One-level items always use LevelStars[1].
    /// </summary>
    private void AddStar(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        GameObject lvlStarToActivate = null;

        if (achievmentItem.AchievementType.Levels.Count == 3)
        {
            lvlStarToActivate = achievmentDialogItemScript.LevelStars[achievmentItem.ClaimedLevel - 1];
        }
        else if (achievmentItem.AchievementType.Levels.Count == 1)
        {
            lvlStarToActivate = achievmentDialogItemScript.LevelStars[1];
        }

        //Bump Animation
        lvlStarToActivate.SetActive(true);
        // The star object must carry a DoTweenBump component.
        lvlStarToActivate.GetComponent<DoTweenBump>().PlayBump();
    }

    /// <summary>
    /// Scrolling is open when content repeats, or while the first visible index leaves a full
    /// screen of items after it: with 10 elements and 6 visible, indexes 0 to 3 pass.
    /// </summary>
    protected override bool MayScrollUp()
    {
        return (CurrentContentIndex <= AchievementElements.Count - 1 - OneTimeWidgetsCountVisible &&
                RepeatContent == false) || RepeatContent;
    }

    /// <summary>
    /// Same bound as MayScrollUp, applied to the last content index.
    /// </summary>
    protected override bool DownBorderNotAlreadyReached()
    {
        return (_lastContentIndex <= AchievementElements.Count - 1 - OneTimeWidgetsCountVisible && RepeatContent == false) ||
            RepeatContent;
    }

    /// <summary>
    /// Lays out a three-level item. A waiting reward ranks over completion when picking the state.
    /// The cup color follows the claimed levels, and the stars are then lit.
    /// </summary>
    private void FillThreeLevelAchievement(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        if (achievmentItem.CurrentLevelCanBeRewarded ==true)
        {
            FillDescriptionForGetReward(achievmentItem, achievmentDialogItemScript);
        }
        else if (achievmentItem.Completed)
        {
            FillDescriptionForCompleted(achievmentItem, achievmentDialogItemScript);
        }
        else
        {
            FillDescriptionForInactive(achievmentItem, achievmentDialogItemScript);
        }

        // Cup color by claimed levels: all three gold, 2 silver, 1 copper, 0 none.
        if (achievmentItem.ClaimedLevel == achievmentItem.AchievementType.Levels.Count)
        {
            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteGold;
        }
        else if (achievmentItem.ClaimedLevel == 2)
        {
            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteSilver;
        }
        else if (achievmentItem.ClaimedLevel == 1)
        {
            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteCopper;
        }
        else
        {
            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteNone;
        }

        //стартовое число не залпачканных звезд
        for (int starIndex = 0; starIndex < achievmentItem.AchievementType.Levels.Count; starIndex++)
        {
            //Активация стартовых не залпачканных звездочек
            achievmentDialogItemScript.InactiveLevelStars[starIndex].SetActive(true);

            //Активация залпачканных звездочек
            if (achievmentItem.ClaimedLevel >= starIndex + 1)
            {
                // A filled star goes over the empty one for each claimed level, so ClaimedLevel 2
                // lights LevelStars[0] and LevelStars[1].
                achievmentDialogItemScript.LevelStars[starIndex].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Lays out a one-level item, which shows a single star at index 1 of the star arrays.
    /// </summary>
    private void FillOneLevelAchievement(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        if (achievmentItem.CurrentLevelCanBeRewarded)
        {
            FillDescriptionForGetReward(achievmentItem, achievmentDialogItemScript);

            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteGold;
        }
        else if (achievmentItem.Completed)
        {
            FillDescriptionForCompleted(achievmentItem, achievmentDialogItemScript);

            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteGold;

            //Как только ачивка станет исполнена я активирую звезду
            achievmentDialogItemScript.LevelStars[1].SetActive(true);
        }
        else
        {
            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteNone;
            FillDescriptionForInactive(achievmentItem, achievmentDialogItemScript);
        }

        // This replaces the color set in the branches above, so the cup ends gold only when the
        // one level has been claimed.
        if (achievmentItem.ClaimedLevel == achievmentItem.AchievementType.Levels.Count)
        {
            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteGold;
        }
        else
        {
            achievmentDialogItemScript.CupSprite.color = achievmentItem.AchievementType.CupSpriteNone;
        }





        //стартовое число не залпачканных звезд
        for (int starIndex = 0; starIndex < achievmentDialogItemScript.InactiveLevelStars.Length; starIndex++)
        {
            // Every empty star is hidden and only the middle one, index 1, is shown again.
            achievmentDialogItemScript.InactiveLevelStars[starIndex].SetActive(false);
        }
        achievmentDialogItemScript.InactiveLevelStars[1].SetActive(true);
    }

    /// <summary>
    /// Puts the widget in the completed state: completion text, share button and share objects
    /// visible; claim parts, reward and progress bar hidden.
    /// </summary>
    private void FillDescriptionForCompleted(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        AchievementType type = achievmentItem.AchievementType;

        UILocalize labelLocalize = achievmentDialogItemScript.DescriptionLabel.GetComponent<UILocalize>();
        labelLocalize.key = KeyForCompleteAchievement;
        labelLocalize.enabled = false;
        labelLocalize.enabled = true;

        achievmentDialogItemScript.ShareButton.gameObject.SetActive(true);
        achievmentDialogItemScript.ClaimButton.gameObject.SetActive(false);
        achievmentDialogItemScript.ClaimStateObjects.SetActive(false);
        achievmentDialogItemScript.Reward.SetActive(false);
        achievmentDialogItemScript.ShareStateObjects.SetActive(true);

        achievmentDialogItemScript.ProgressBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows an item still in progress: the claim button is disabled, and the description, rewards
    /// and progress all refer to the level at LevelBasedOnProgress, which must be a valid index
    /// into Levels.
    /// </summary>
    private void FillDescriptionForInactive(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        AchievementType type = achievmentItem.AchievementType;
        int achievievmentItemLevelBasedOnProgress = achievmentItem.LevelBasedOnProgress;


        achievmentDialogItemScript.ClaimButton.EnableButton(false);
        achievmentDialogItemScript.ClaimStateObjects.SetActive(false);
        AchievementLevel level = type.Levels[achievievmentItemLevelBasedOnProgress];

        int amountCrystalReward = 0;
        int amountExpReward = 0;
        int amountScoreReward = 0;

        // Each label shows the count of the matching reward, or 0 if the level has none; when two
        // rewards match one kind, the later one wins. Crystal and experience match by resource
        // type object, score by subtype.
        foreach (Requirement rew in level.RewardResources)
        {
            if (rew.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.CrystallsType)
            {
                amountCrystalReward = rew.Count;
            }
            else if (rew.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType)
            {
                amountExpReward = rew.Count;
            }
            else if (rew.ResourceType.GenesisType == ResourceSubtypes.SCORE_RESOURCE)
            {
                amountScoreReward = rew.Count;
            }
        }

        achievmentDialogItemScript.AmountCrystalRewardLabel.text = amountCrystalReward.ToString();
        achievmentDialogItemScript.AmountExpRewardLabel.text = amountExpReward.ToString();
        achievmentDialogItemScript.AmountScoreRewardLabel.text = amountScoreReward.ToString();

        UILocalize labelLocalize = achievmentDialogItemScript.DescriptionLabel.GetComponent<UILocalize>();
        labelLocalize.key =
            level.Description;
        labelLocalize.enabled = false;
        labelLocalize.enabled = true;


        //Progress Bar
        achievmentDialogItemScript.ProgressBar.value = achievmentItem.Progress/level.CountOfActivities;
        achievmentDialogItemScript.ProgressLabel.text = achievmentItem.Progress.ToString("N0") + "/" + level.CountOfActivities.ToString("N0");
    }
    /// <summary>
    /// Shows an item with a reward waiting: the claim button is enabled, and rewards and
    /// description come from the level at ClaimedLevel, the next one to claim.
    /// </summary>
    private void FillDescriptionForGetReward(AchievementItem achievmentItem, AchievementDialogItemView achievmentDialogItemScript)
    {
        AchievementType type = achievmentItem.AchievementType;
        int achievievmentItemClaimedlevel = achievmentItem.ClaimedLevel;

        achievmentDialogItemScript.ClaimButton.EnableButton(true);
        achievmentDialogItemScript.ClaimStateObjects.SetActive(true);
        int amountCrystalReward = 0;
        int amountExpReward = 0;
        int amountScoreReward = 0;

        // Reward counts are gathered the same way as in FillDescriptionForInactive.
        foreach (Requirement rew in type.Levels[achievievmentItemClaimedlevel].RewardResources)
        {
            if (rew.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.CrystallsType)
            {
                amountCrystalReward = rew.Count;
            }
            else if (rew.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType)
            {
                amountExpReward = rew.Count;
            }
            else if (rew.ResourceType.GenesisType == ResourceSubtypes.SCORE_RESOURCE)
            {
                amountScoreReward = rew.Count;
            }
        }
        achievmentDialogItemScript.AmountCrystalRewardLabel.text = amountCrystalReward.ToString();
        achievmentDialogItemScript.AmountExpRewardLabel.text = amountExpReward.ToString();
        achievmentDialogItemScript.AmountScoreRewardLabel.text = amountScoreReward.ToString();

        AchievementLevel level = type.Levels[achievievmentItemClaimedlevel];

        UILocalize labelLocalize = achievmentDialogItemScript.DescriptionLabel.GetComponent<UILocalize>();
        labelLocalize.key =
            level.Description;
        labelLocalize.enabled = false;
        labelLocalize.enabled = true;

        //Progress Bar                              
        achievmentDialogItemScript.ProgressBar.value = 1f;
        // The bar is drawn full regardless of the ratio, while the label still shows the actual
        // progress numbers.
        achievmentDialogItemScript.ProgressLabel.text = achievmentItem.Progress.ToString("N0") + "/" + level.CountOfActivities.ToString("N0");
    }
}

/// <summary>
/// Parts of one achievement widget prefab that the scroll view toggles and fills.
/// </summary>
[Serializable]
public class AchievementDialogItemView : MonoBehaviour
{
    //Both
    [Header("Both")]
    public UISlider ProgressBar;

    public UIButton ClaimButton;
    /// <summary>
    /// Shown together with an enabled claim button when a reward can be collected.
    /// </summary>
    public GameObject ClaimStateObjects;

    //Active objects
    public GameObject[] LevelStars;
    /// <summary>
    /// Both star arrays are indexed by level: three-level items need at least three entries, and
    /// one-level items use index 1.
    /// </summary>
    public GameObject[] InactiveLevelStars;

    public UILabel DescriptionLabel;

    public UISprite CupSprite;
    //Progress Achievement
    [Header("Progress achievement")]
    public UILabel TitleLabel;
    
    public UILabel AmountCrystalRewardLabel;
    public UILabel AmountExpRewardLabel;
    public UILabel AmountScoreRewardLabel;

    public UILabel ProgressLabel;

    /// <summary>
    /// Icon positions serve as start points of the reward drop animations.
    /// </summary>
    public UISprite CrystalIcon;
    public UISprite ExpIcon;
    public UISprite ScoreIcon;

    //Complete achievement
    [Header("Complete achievement")]
    public GameObject Reward;
    /// <summary>
    /// Shown in place of the progress bar once the achievement is completed.
    /// </summary>
    public GameObject ShareStateObjects;
    public UIButton ShareButton;
}
