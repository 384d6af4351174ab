/*
 * Fills the HUD offer slots from the player's currency offers and keeps their countdown labels
 * ticking. Fill sorts the offers and keeps those flagged for the HUD that have not expired, at
 * most one per slot. It then shows, hides and wires each slot, and it runs again whenever the
 * offer list fires UpdateAfterRemoving. UpdateTimers refreshes the labels and schedules itself one
 * second later while any offer is shown. Destroy stops that timer and unsubscribes from the list.
 */
using System.Collections.Generic;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using Assets.NGUIUtils;

namespace Assets.Entities
{
    /// <summary>
    /// Shows on the HUD the special offers meant for it, with their time left; a click opens the offer.
    /// </summary>
    public class MainPanelBuyOfferController
    {
        private readonly MainPanelOfferView _view;
        private readonly List<BuyCurrencyOffer> _shownOffers = new List<BuyCurrencyOffer>();
        private TimerListener _updateTimer;

        public MainPanelBuyOfferController(MainPanelOfferView view)
        {
            _view = view;
            var offers = Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers;
            if (offers != null)
            {
                offers.UpdateAfterRemoving += Fill;
            }
            Fill();
        }

        public void Fill()
        {
            // The old timer is stopped first, so a refill never leaves two self-rescheduling
            // timers running.
            StopUpdateTimer();
            _shownOffers.Clear();
            if (_view == null)
            {
                return;
            }

            var offers = Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers;
            if (offers != null)
            {
                // A copy is sorted, so the shared offer list keeps its own order.
                var sortedOffers = new List<BuyCurrencyOffer>(offers.Rows);
                sortedOffers.Sort(BuyCurrencyOffer.ComparerInstance);
                // The loop stops once every slot has an offer; e.g. with 3 slots and 5 eligible
                // offers, only the first 3 in sorted order are shown.
                for (int i = 0; i < sortedOffers.Count && _shownOffers.Count < _view.OfferViews.Count; i++)
                {
                    if (sortedOffers[i].IsShowOnHUD && sortedOffers[i].TimeBeforeExpire > 0)
                    {
                        _shownOffers.Add(sortedOffers[i]);
                    }
                }
            }

            for (int i = 0; i < _view.OfferViews.Count; i++)
            {
                var offerView = _view.OfferViews[i];
                bool isOfferHere = i < _shownOffers.Count;
                offerView.gameObject.SetActive(isOfferHere);
                // Old click handlers are cleared on every slot, shown or not, so a refill never
                // stacks a second handler.
                offerView.Button.onClick.Clear();
                if (!isOfferHere)
                {
                    continue;
                }

                var offer = _shownOffers[i];
                offerView.Icon.SetSprite(offer.HUDIcon);
                offerView.Background.color = offer.BackgroundColor;
                offerView.NameLocalization.key = offer.Name;
                offerView.NameLabel.text = Localization.Get(offer.Name);
                offerView.TimerLabel.gameObject.SetActive(offer.IsShowTimer);
                // The lambda captures this iteration's offer variable, so each slot opens its own
                // offer.
                offerView.Button.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    SpecialOfferDialogController.CreateDialog(offer).Instantiate();
                }));
            }
            _view.Grid.repositionNow = true;
            UpdateTimers();
        }

        private void UpdateTimers()
        {
            // Cleared first because this runs as the timer callback. A new one-second listener is
            // set below only while offers are shown, which gives a once-a-second refresh.
            _updateTimer = null;
            for (int i = 0; i < _shownOffers.Count; i++)
            {
                _view.OfferViews[i].TimerLabel.text = TimeUtils.FormatTime(_shownOffers[i].TimeBeforeExpire, 2, true, " ");
            }
            if (_shownOffers.Count > 0)
            {
                _updateTimer = TimerDispatcher.Instance.AddListner(1, UpdateTimers);
            }
        }

        private void StopUpdateTimer()
        {
            if (_updateTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_updateTimer);
                _updateTimer = null;
            }
        }

        public void Destroy()
        {
            StopUpdateTimer();
            var offers = Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers;
            if (offers != null)
            {
                offers.UpdateAfterRemoving -= Fill;
            }
            _shownOffers.Clear();
        }
    }
}
