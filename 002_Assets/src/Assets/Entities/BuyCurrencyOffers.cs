/*
 * Keeps the player's currency offers in Rows and removes an offer in two steps. RemoveOffer,
 * called directly or by an offer's Expire event, stops the offer's timer and sends a turn-off
 * message. Only RemoveOfferServerAnswer, given the id back, takes the row out of Rows and raises
 * UpdateAfterRemoving. Expiry timers run only on copies made by Clone, which also subscribes
 * RemoveOffer to each copied offer.
 */
using System;
using System.Collections.Generic;
using Message;

namespace Assets.Entities
{
    /// <summary>
    /// Special offers of the player. An offer that expires or is bought is turned off on the server.
    /// </summary>
    public class BuyCurrencyOffers
    {
        public BuyCurrencyOffers(List<BuyCurrencyOffer_Proto> offers)
        {
            Rows = new List<BuyCurrencyOffer>();
            // A null list gives an empty Rows instead of an exception.
            for (int i = 0; offers != null && i < offers.Count; i++)
            {
                Rows.Add(new BuyCurrencyOffer(offers[i]));
            }
        }

        private BuyCurrencyOffers(BuyCurrencyOffers cloning)
        {
            Rows = new List<BuyCurrencyOffer>();
            for (int i = 0; i < cloning.Rows.Count; i++)
            {
                Rows.Add(new BuyCurrencyOffer(cloning.Rows[i]));
            }
        }

        public event Action UpdateAfterRemoving;

        public List<BuyCurrencyOffer> Rows { get; private set; }

        /// <summary>
        /// Copy for the player's observed data; its offers count down to their expiry.
        /// </summary>
        public BuyCurrencyOffers Clone()
        {
            // The private constructor builds new BuyCurrencyOffer rows, so the expiry handlers and
            // timers attached below belong to the clone and not to this instance.
            BuyCurrencyOffers clone = new BuyCurrencyOffers(this);
            for (int i = 0; i < clone.Rows.Count; i++)
            {
                clone.Rows[i].Expire += clone.RemoveOffer;
                clone.Rows[i].StartExpireTimer();
            }
            return clone;
        }

        public void RemoveOffer(BuyCurrencyOffer offer)
        {
            // An offer that is not held in Rows is ignored, so nothing is sent for it.
            if (offer == null || !Rows.Contains(offer))
            {
                return;
            }
            offer.StopExpireTimer();
            RemoveOfferServerQuery(offer.Id);
        }

        private void RemoveOfferServerQuery(int id)
        {
            BuyCurrencyOfferMessage_Proto proto = new BuyCurrencyOfferMessage_Proto();
            proto.Function = BuyCurrencyOfferFunction.CURRENCY_OFFER_TURN_OFF;
            proto.Id = id;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.CURRENCY_OFFER, proto);
        }

        public void RemoveOfferServerAnswer(int id)
        {
            BuyCurrencyOffer offer = Rows.Find(x => x.Id == id);
            if (offer != null)
            {
                offer.StopExpireTimer();
                offer.Expire -= RemoveOffer;
                Rows.Remove(offer);
            }
            // Raised even when no row has the id, so listeners refresh either way.
            if (UpdateAfterRemoving != null)
            {
                UpdateAfterRemoving();
            }
        }
    }
}
