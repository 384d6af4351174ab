/*
 * Fills one account-choice panel from a linked-account record. The title strip is styled per
 * account type from a fixed lookup table, and the body shows level, coins, crystals, experience
 * progress and how long ago the account was last played. Fill is the entry point and calls
 * FillTitle and then FillBody. FillBody's last-launch step registers a timer listener that calls
 * the same step again, so the text keeps refreshing. The stored listener handle is the only
 * mutable state, and StopUpdateTimer is the way to remove the current listener when the panel is
 * no longer shown.
 */
using System;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Entities
{
   public class SelectAccountVariantView: MonoBehaviour
   {
      /// <summary>
      /// Styling for one account type's title strip; a null or empty SocialIconSpriteName hides the
      /// social icon.
      /// </summary>
      public class TitleData
      {
         public string TitleBackgroundSpriteName;
         public string SocialIconSpriteName;
         public string TitleLocalizationKey;
         public Color TitleColor;
      }

      /// <summary>
      /// Lookup from account type to title styling, filled in the constructor with three entries;
      /// any other type leaves the title exactly as the previous Fill left it.
      /// </summary>
      public Dictionary<UserIdType, TitleData> _titleTypes;

      [Header("Title")] public UISprite TitleBackground;
      public UISprite TitleSocialIcon;
      public UILocalize TitleLocalization;
      public UILabel TitleLabel;

      [Header("Body")] public UILabel LastTimeLaunchedLabel;
      public UILabel LevelLabel;
      public UILabel ExpirienceLabel;
      public UISlider ExpirienceProgressBar;
      public UILabel CoinsLabel;
      public UILabel CrystallLabel;
      public UIButton SelectButton;

      private TimerListener _updateLastLaunchTimer;

      public SelectAccountVariantView()
      {
         _titleTypes = new Dictionary<UserIdType, TitleData>()
         {
            {
               UserIdType.USER_PLAYFAB_DEVICE_ID,
               new TitleData()
               {
                  TitleBackgroundSpriteName = "Achieve_small_yellow_ribbon",
                  SocialIconSpriteName = null,
                  TitleLocalizationKey = "switch_account_dialog_account_type_this_device",
                  TitleColor = "4F2D17FF".FromHex()
               }
            },
            {
               UserIdType.USER_FACEBOOK_ID,
               new TitleData()
               {
                  TitleBackgroundSpriteName = "tf_UI_profile_facebook_base",
                  SocialIconSpriteName = "Facebook_ico",
                  TitleLocalizationKey = "switch_account_dialog_account_type_facebook",
                  TitleColor = "FFFFFFFF".FromHex()
               }
            },
            {
               UserIdType.USER_KONGREGATE_ID,
               new TitleData()
               {
                  TitleBackgroundSpriteName = "tf_UI_profile_kongregate_base",
                  SocialIconSpriteName = "tf_UI_profile_kongregate_icon",
                  TitleLocalizationKey = "switch_account_dialog_account_type_kongregate",
                  TitleColor = "FFFFFFFF".FromHex()
               }
            }
         };

      }

      /// <summary>
      /// May be called repeatedly on the same view; each call restyles the title and restarts the
      /// last-launch refresh.
      /// </summary>
      public void Fill(UserLinkedAccountData_Proto data)
      {
         FillTitle(data.TypeOfUserId);
         FillBody(data.LastPlayedTime, data.Level, data.ExpirienceCount, data.CoinsCount, data.CrystallsCount);
      }

      private void FillTitle(UserIdType accountType)
      {

         TitleData titleData = null;

         // An unknown account type skips every title assignment, so no sprite, icon, color or key
         // is reset.
         if (_titleTypes.TryGetValue(accountType, out titleData))
         {
            TitleBackground.spriteName = titleData.TitleBackgroundSpriteName;

            // The device-ID entry has a null icon name, so its icon GameObject is deactivated and
            // its sprite is left unchanged.
            var isSocialIconActive = !String.IsNullOrEmpty(titleData.SocialIconSpriteName);
            TitleSocialIcon.gameObject.SetActive(isSocialIconActive);
            if (isSocialIconActive)
            {
               TitleSocialIcon.spriteName = titleData.SocialIconSpriteName;
            }

            TitleLabel.color = titleData.TitleColor;
            // The title text comes from the localization key, while the color is applied directly
            // to the label.
            TitleLocalization.SetKey(titleData.TitleLocalizationKey);
         }
      }

      private void FillBody(int lastTimeLaunchedTimeStamp, int level, int expirienceCount, int coinsCount, int crystallsCount)
      {

         FillLastLaunchTime(lastTimeLaunchedTimeStamp);
         LevelLabel.text = level.ToString();

         CoinsLabel.text = coinsCount.ToString();
         CrystallLabel.text = crystallsCount.ToString();


         // The experience needed for the current level is read from the shared admin data and used
         // both as the label's denominator and as the slider's maximum.
         var expirienceForLevel = MonoSingleton<Toolbox>.Instance.AdminData.PlayerDataType.GetExpirienceForLevel(level);
         ExpirienceLabel.text = expirienceCount + "/" + expirienceForLevel;
         // The cast to float avoids integer division, so 30 of 120 gives 0.25 instead of 0.
         ExpirienceProgressBar.value = (float)expirienceCount / expirienceForLevel;
      }

      private void FillLastLaunchTime(int lastTimeLaunchedTimeStamp)
      {
         // Removing the previous listener first keeps at most one refresh chain per view, even
         // when Fill is called again.
         StopUpdateTimer();
         // The lambda captures the timestamp, so every tick recomputes the elapsed time from the
         // same launch moment and re-registers itself.
         _updateLastLaunchTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1, () => { FillLastLaunchTime(lastTimeLaunchedTimeStamp); });
         // The elapsed value is negated, formatted down to minutes with a space separator, and
         // inserted into the localized template.
         LastTimeLaunchedLabel.text = String.Format(Localization.Get("switch_account_dialog_last_time_launched"),  TimeUtils.FormatTime(-TimeUtils.CalculateTimeWentFrom(lastTimeLaunchedTimeStamp), RPTest.ShowElementsForTime.Minutes, true, " "));
      }

      /// <summary>
      /// Does nothing when no timer was started; the field is not cleared afterwards.
      /// </summary>
      public void StopUpdateTimer()
      {
         if(_updateLastLaunchTimer != null)
         MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_updateLastLaunchTimer);
      }
   }
}
