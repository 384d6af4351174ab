/*
 * Models one placed KinoRoom item and drives its rewarded-ad flow. The constructor hooks the ad
 * start and end events of the shared ADsManager. An ad start at the CinemaRoomSimpleReward
 * placement sends an ad_start analytic. An ad end at that placement blocks the item and sends a
 * KINOROOM_WATCH_ADVERTISING message. GetRewardServerAnswer then reports the economy, task and
 * ad_end analytics, clears the block and raises GiveReward, so Block(true) and Block(false)
 * bracket each reward request.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Entities
{
	public class KinoRoomItem : DialogItem
	{
		/// <summary>
		/// Raised by MakeBlock with the new blocked state: true while a reward request is
		/// outstanding, false once GetRewardServerAnswer runs.
		/// </summary>
		public event System.Action<bool> Block;
        public event System.Action GiveReward;

        public int Id { get; set; }
        public Assets.Common.Vector3 Position { get; set; }

        public bool IsBlocked { get; private set; }

        /// <summary>
        /// Read from the global admin data on every access, so every KinoRoomItem shares one type
        /// whatever its own Id.
        /// </summary>
        public KinoRoomType KinoRoomType
        {
            get
            {
                return Toolbox.Instance.AdminData.KinoRoomType;
            }
        }

		public KinoRoomItem(KinoRoomItem_Proto kinoRoomItem) : base (true, Background.GeneralBlack)
		{
			// A null proto is swapped for a default one, so Id and Position take its default
			// values instead of throwing.
			if (kinoRoomItem == null)
				kinoRoomItem = new KinoRoomItem_Proto();
			
			Id = kinoRoomItem.Id;
			Position = new Assets.Common.Vector3(kinoRoomItem.Position);
            // Because the subscription happens here, every constructed item reacts to ad events,
            // including ones it did not start; the placement checks in the handlers are the only
            // filter.
            Toolbox.Instance.ADsManager.OnRewardedVideoAdStartedEvent += AdsWatchStarted;
            Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent += AdsWatchedEnded;
        }

		public KinoRoomController GetController()
		{
			return new KinoRoomController(this, Toolbox.Instance.SceneController);
		}

        private void AdsWatchStarted(ADsManager.PlaceType place)
        {
            // Other placements are ignored, so ads shown elsewhere are not reported as cinema-room
            // starts.
            if (place == ADsManager.PlaceType.CinemaRoomSimpleReward)
            {
                Assets.Common.AnalyticManager.SendEvent(AnalyticEventTable.ad_start,
                    new KeyValuePair<string, object>(
                        AnalyticEventParamNames.is_optional.ToString(), 
                        true
                    ),
                    new KeyValuePair<string, object>(
                        AnalyticEventParamNames.ad_type.ToString(), 
                        IronSourceAdUnits.REWARDED_VIDEO.ToString()
                    ),
                    new KeyValuePair<string, object>(
                        AnalyticEventParamNames.context_of_offer.ToString(), 
                        place.ToString()
                    ));
            }
        }

        private void AdsWatchedEnded(ADsManager.PlaceType placeType)
        {
            if (placeType == ADsManager.PlaceType.CinemaRoomSimpleReward)
            {
                GetReward();
            }
        }

        private void GetReward()
        {
            // Blocking before the query is sent keeps the item locked until GetRewardServerAnswer
            // clears it.
            MakeBlock(true);
            GetRewardForWatchingAdsServerQuery();
        }

        public void GetRewardServerAnswer()
        {
            int hardCurrencyChange = 0;
            int softCurrencyChange = 0;
            // Computes the reward delta from the type's RewardForWatching list; the same summary
            // and currency changes feed all three events below.
            string[] resourcesSummary = AnalyticManager.GetDeltaResources(KinoRoomType.RewardForWatching, out hardCurrencyChange, out softCurrencyChange);

            Assets.Common.AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                new KeyValuePair<string, object>(  AnalyticEventParamNames.type.ToString(), 
                    AnalyticEventType.AdsRewardedAction.ToString()),
                new KeyValuePair<string, object>(  AnalyticEventParamNames.subtype.ToString(), 
                    AnalyticEventSubtype.AdsRewardedCinemaRoom),
                new KeyValuePair<string, object>(  AnalyticEventParamNames.item_id.ToString(),   
                    null),
                new KeyValuePair<string, object>(  AnalyticEventParamNames.time_left.ToString(), 0),
                new KeyValuePair<string, object>(  AnalyticEventParamNames.hard_currency_change.ToString(),   
                    hardCurrencyChange),
                new KeyValuePair<string, object>(  AnalyticEventParamNames.soft_currency_change.ToString(),   
                    softCurrencyChange),
                new KeyValuePair<string, object>( AnalyticEventParamNames.resources_summary.ToString(), 
                    resourcesSummary),
                new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), 
                    "CinemaRoom"));

            Assets.Common.AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), 
                    AnalyticEventType.AdvertisimentVideoViewed.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), 
                    AnalyticEventSubtype.AdsRewardedCinemaRoom),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), 
                    resourcesSummary),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), 
                    hardCurrencyChange),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), 
                    softCurrencyChange));

            Assets.Common.AnalyticManager.SendEvent(AnalyticEventTable.ad_end,
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.reward.ToString(), 
                    resourcesSummary
                ),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.ad_type.ToString(), 
                    IronSourceAdUnits.REWARDED_VIDEO.ToString()
                ),
                new KeyValuePair<string, object>(
                    AnalyticEventParamNames.context_of_offer.ToString(), 
                    ADsManager.PlaceType.CinemaRoomSimpleReward.ToString()
                ));
            
            // Unblocking comes after the analytics and before GiveReward, so GiveReward handlers
            // already see IsBlocked as false.
            MakeBlock(false);
            MakeGiveReward();
        }

        private void GetRewardForWatchingAdsServerQuery()
        {
            // Carries only the function code; no item Id or position goes with the request.
            var response = new KinoroomMessage_Proto
            {
                Function = KinoroomFunction.KINOROOM_WATCH_ADVERTISING 
            };
				
            Debug.Log("Start send message KINOROOM WATCH ADVERTISIMENT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.KINO_ROOM, response);
        }

        public void MakeBlock(bool willBeBlocked)
        {
            // The flag is set before Block is raised, so handlers that read IsBlocked get the new
            // value; with no subscribers only the flag changes.
            IsBlocked = willBeBlocked;
            if (Block != null)
                Block(willBeBlocked);
        }

        public void MakeGiveReward()
        {
            // Does nothing when no handler is subscribed.
            if (GiveReward != null)
                GiveReward();
        }
	}
}
