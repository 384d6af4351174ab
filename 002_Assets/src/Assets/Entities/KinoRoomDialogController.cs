/*
 * Dialog for watching a rewarded ad in a cinema room. Because the constructor is private,
 * CreateDialog either returns the already open instance or builds a new one. Instantiate links
 * buttons and events, shows the first reward and applies the item's block state. The ad button
 * follows ad availability, a GiveReward event from the item drops every reward and closes the
 * window, and hiding refreshes the parent room's animation.
 */
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class KinoRoomDialogController : DialogController
    {
        private KinoRoomDialogLabels _view;

        private KinoRoomDialogController(KinoRoomItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("KinoRoomDialog");
        }

        public static KinoRoomDialogController CreateDialog(KinoRoomItem item, Controller parent)
        {
            KinoRoomDialogController dialog = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(KinoRoomDialogController)))
            {
                dialog = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(KinoRoomDialogController)) as KinoRoomDialogController;
            }
            else
            {
                dialog = new KinoRoomDialogController(item, parent);
            }
            return dialog;
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();
            if (result)
            {
                LinkEvents();
                Update();

                KinoRoomItem dialogItem = Item as KinoRoomItem;
                Block(dialogItem.IsBlocked);
            }
            return result;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _view = GameObject.GetComponent<KinoRoomDialogLabels>();
            _view.CloseButton.onClick.Add(new EventDelegate(CloseWindow));
            _view.WatchADsButton.onClick.Add(new EventDelegate(ShowAdvertisement));
            // Keeps the button in step with ad availability while the dialog is open. UnLinkEvents
            // removes this subscription along with the item subscriptions.
            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged += SetAvailabilityAdsButton;
            KinoRoomItem kinoRoomItem = Item as KinoRoomItem;
            kinoRoomItem.GiveReward += CollectReward;
            kinoRoomItem.Block += Block;
        }

        /// <summary>
        /// The button shows only when the flag is true and a cinema-room ad is ready, and the
        /// no-ads label shows in exactly the opposite case. For example, a true flag with no ready
        /// ad hides the button and shows the label.
        /// </summary>
        private void SetAvailabilityAdsButton(bool isVisible)
        {
            _view.WatchADsButton.gameObject.SetActive(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.CinemaRoomSimpleReward));
            _view.NoAdsLabelObject.SetActive(!(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.CinemaRoomSimpleReward)));
        }

        /// <summary>
        /// Drops each reward of the room type at the dialog's position, then closes the window.
        /// </summary>
        public void CollectReward()
        {
            for (int i = 0; i < (Item as KinoRoomItem).KinoRoomType.RewardForWatching.Count; i++)
            {
                var reward = (Item as KinoRoomItem).KinoRoomType.RewardForWatching[i];
                Toolbox.Instance.RequirementsManager.DropAndCollect(reward, _view.transform.position, false);
            }
            CloseWindow();
        }

        /// <summary>
        /// Only the first reward is displayed, and an empty list hides both the icon and the count.
        /// Passing true to SetAvailabilityAdsButton leaves the button state to ad readiness alone.
        /// </summary>
        public override void Update()
        {
            var kinoRoomItem = (KinoRoomItem)Item;
            var requirement = kinoRoomItem.KinoRoomType.RewardForWatching.Count > 0 ? kinoRoomItem.KinoRoomType.RewardForWatching[0] : null;
            _view.RewardIcon.gameObject.SetActive(requirement != null);
            _view.RewardCountLabel.gameObject.SetActive(requirement != null);
            if (requirement != null)
            {
                _view.RewardIcon.SetSprite(requirement.GetPrefabForUIName());
                _view.RewardCountLabel.text = requirement.Count.ToString();
            }
            SetAvailabilityAdsButton(true);
        }

        private void CloseWindow()
        {
            (Item as DialogItem).Close();
        }

        /// <summary>
        /// Only starts the ad. Rewards are granted when the item raises GiveReward, which runs
        /// CollectReward.
        /// </summary>
        private void ShowAdvertisement()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            Toolbox.Instance.ADsManager.ShowADs(ADsManager.PlaceType.CinemaRoomSimpleReward);
            KinoRoomItem kinoRoomItem = (KinoRoomItem)Item;
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            var kinoRoomItem = Item as KinoRoomItem;
            // Clear removes every delegate on both buttons, not just the ones added in LinkEvents.
            _view.CloseButton.onClick.Clear();
            _view.WatchADsButton.onClick.Clear();
            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged -= SetAvailabilityAdsButton;
            kinoRoomItem.GiveReward -= CollectReward;
            kinoRoomItem.Block -= Block;
        }

        /// <summary>
        /// Parent must be a KinoRoomController, as KinoRoomController.Interact passes itself. The
        /// room's animation is updated before the dialog hides.
        /// </summary>
        public override void Hide(Item item = null)
        {
            (Parent as KinoRoomController).ChangeState();
            base.Hide(item);
        }

        /// <summary>
        /// Blocking disables only the ad button; the close button keeps working.
        /// </summary>
        private void Block(bool willBeBlocked)
        {
            _view.WatchADsButton.EnableButton(!willBeBlocked);
        }
    }
}
