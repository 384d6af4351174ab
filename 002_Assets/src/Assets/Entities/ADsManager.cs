/*
 * Wraps the IronSource rewarded-video API: it checks and shows videos by placement and re-raises
 * some SDK callbacks as its own events. The constructor subscribes to the SDK's static events, so
 * each instance receives them. ShowADs remembers the placement, and the started and ended events
 * pass it on to subscribers. Placement names are the PlaceType enum names.
 */
using System;
using UnityEngine;

namespace Assets.Entities
{
    public class ADsManager
    {
        /// <summary>
        /// Each member name is used as the IronSource placement name; NONE marks that no video is
        /// running.
        /// </summary>
        public enum PlaceType
        {
            NONE,
            CinemaRoomSimpleReward,
            FirstOrderBoardBoostRejectedOrder,
            AltarMinigameRestoreMinigameEnergy,
            KitchenBoostExperimentalOrderRestoring,
            WorldMarketUpdate,
            WheelOfFortuneBoostArrive,
        }

        public event Action<bool> OnRewardedVideoAvailabilityChanged;
        public event Action<PlaceType> OnRewardedVideoAdStartedEvent;
        public event Action<PlaceType> OnRewardedVideoAdEndedEvent;

        /// <summary>
        /// Placement of the video in progress, set by ShowADs and reset after the ended event is
        /// raised.
        /// </summary>
        private PlaceType CurrentPlaceType;

        public ADsManager()
        {
            CurrentPlaceType = PlaceType.NONE;
            
            IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
            
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        }

        /// <summary>
        /// Ready means the SDK has a rewarded video available and this placement has not reached
        /// its cap.
        /// </summary>
        public bool HasReadyADs(PlaceType placeType)
        {
            return IronSource.Agent.isRewardedVideoAvailable() && IronSource.Agent.isRewardedVideoPlacementCapped(placeType.ToString()) == false;
        }

        public void ShowADs(PlaceType placeType)
        {
            Debug.Log("Showing ads for " + placeType);
            // Only the placement cap is checked here; availability is what HasReadyADs adds.
            if (IronSource.Agent.isRewardedVideoPlacementCapped(placeType.ToString()) == false)
            {
                CurrentPlaceType = placeType;
                IronSource.Agent.showRewardedVideo(placeType.ToString());
            }
        }

        private void RewardedVideoAdShowFailedEvent(IronSourceError error)
        {

        }

        private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
        {

        }

        /// <summary>
        /// Passes the placement to subscribers, then clears it to NONE; with no subscribers the
        /// placement is kept.
        /// </summary>
        private void RewardedVideoAdEndedEvent()
        {
            if (OnRewardedVideoAdEndedEvent != null)
            {
                OnRewardedVideoAdEndedEvent.Invoke(CurrentPlaceType);
                CurrentPlaceType = PlaceType.NONE;
            }
        }

        private void RewardedVideoAdStartedEvent()
        {
            if (OnRewardedVideoAdStartedEvent != null)
            {
                OnRewardedVideoAdStartedEvent.Invoke(CurrentPlaceType);
            }
        }

        private void RewardedVideoAdClosedEvent()
        {

        }

        private void RewardedVideoAdOpenedEvent()
        {

        }

        /// <summary>
        /// Forwards SDK availability changes unchanged.
        /// </summary>
        private void RewardedVideoAvailabilityChangedEvent(bool isAvailable)
        {
            if (OnRewardedVideoAvailabilityChanged != null)
            {
                OnRewardedVideoAvailabilityChanged.Invoke(isAvailable);
            }
        }
    }
}
