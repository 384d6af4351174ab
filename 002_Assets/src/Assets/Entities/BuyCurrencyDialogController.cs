/*
 * Builds and runs a shop dialog that sells time-limited currency offers and crystal packs for real
 * money through the payment manager, and coin packs for crystals. A static factory either reuses
 * an already open instance or creates a new one, then resets the per-section error flags.
 * Instantiate fills the view: it widens the scroll area, fills pools of reused offer, coin and
 * crystal slot views, and scrolls to the section chosen by the item's active mode. A real-money
 * purchase blocks every cost button and shows a loader until the payment manager reports
 * completion or cancellation. A self-renewing timer listener refreshes the offer countdowns while
 * the dialog is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop.Timers;
using UnityEngine.Purchasing;
using Assets.Common;
using Assets.NGUIUtils;
using Assets.Arch.Mvc;
using Vector3 = UnityEngine.Vector3;
using Vector4 = UnityEngine.Vector4;

namespace Assets.Entities
{
    /// <summary>
    /// The constructor is private, so dialogs come only from CreateDialog, which also fills the
    /// error map that Update reads.
    /// </summary>
    public class BuyCurrencyDialogController : DialogController
    {
        /// <summary>
        /// Caps on how many offers of each subtype, crystal packs and coin packs get a slot;
        /// SetMode also uses the two offer caps as the row width of the offer sections.
        /// </summary>
        private const int NoviceOffersMaxCount = 3;
        private const int CommonOffersMaxCount = 3;
        private const int CrystallsMaxCount = 6;
        private const int CoinsMaxCount = 6;

        /// <summary>
        /// Set from outside through SetSuccessBuyingCallback and run by CallbackBuyCurrency after a
        /// successful real-money purchase, before the dialog closes.
        /// </summary>
        private System.Action _successBuyingCallback;

        private GameObject _gridCurrencyItemPrefab;
        private GameObject _offerPrefab;
        private GameObject _offerAdditinalRewardPrefab;

        /// <summary>
        /// Holds the one pending listener of the countdown refresh chain; UpdateTimers and
        /// ClearUpdateTimer remove it before dropping the reference.
        /// </summary>
        private TimerListener _updateTimer;

        private const string _notFoundProductKey = "";

        /// <summary>
        /// One flag per dialog section, set when that section could not be filled; the no-content
        /// view is shown only while all four flags are true.
        /// </summary>
        Dictionary<BuyCurrencyDialogItem.Mode, bool> _substateErrors;

        private BuyCurrencyDialogController(BuyCurrencyDialogItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("BuyCurrencyDialog");
            _gridCurrencyItemPrefab = Resources.Load<GameObject>("BuyCurrencyItemPrefab");
            _offerPrefab = Resources.Load<GameObject>("BuyCurrencyOfferPrefab");
            _offerAdditinalRewardPrefab = Resources.Load<GameObject>("BuyCurrencyOfferProduct");
            _instancedCoins = new System.Collections.Generic.List<BuyCurrencySlotView>();
            _instancedCrystalls = new System.Collections.Generic.List<BuyCurrencySlotView>();
            _instancedOffers = new System.Collections.Generic.List<BuyCurrencyOfferView>();
            _selectedOffers = new System.Collections.Generic.List<BuyCurrencyOffer>();
        }

        private BuyCurrencyDialogView _view
        {
            get
            {
                return this._uniView as BuyCurrencyDialogView;
            }
        }
        /// <summary>
        /// If a dialog of this type is already open, that instance is reused and only takes the
        /// requested ActiveMode; otherwise a new one is built with the given parent.
        /// </summary>
        public static BuyCurrencyDialogController CreateDialog(BuyCurrencyDialogItem item, Controller parent)
        {
            BuyCurrencyDialogController dialog = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(BuyCurrencyDialogController)))
            {
                dialog = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(BuyCurrencyDialogController)) as BuyCurrencyDialogController;
                (dialog.Item as BuyCurrencyDialogItem).ActiveMode = item.ActiveMode;
            }
            else
            {
                dialog = new BuyCurrencyDialogController(item, parent);
            }
            // Runs on both paths, so a reused dialog starts with clean flags, and a new one gets
            // the map before Fill or Update index into it.
            dialog.ResetErrorsStatus();
            return dialog;
        }


        /// <summary>
        /// Rebuilds the map with all four modes set to false; Update reads every key, so none may
        /// be left out.
        /// </summary>
        private void ResetErrorsStatus()
        {
            _substateErrors = new Dictionary<BuyCurrencyDialogItem.Mode, bool>
            {
                { BuyCurrencyDialogItem.Mode.NovicePackOffers, false },
                { BuyCurrencyDialogItem.Mode.CommonOffers, false },
                { BuyCurrencyDialogItem.Mode.Crystals, false },
                { BuyCurrencyDialogItem.Mode.Coins, false }
            };
        }

        /// <summary>
        /// Fill and LinkEvents run only if the base class made the view, since both need _view.
        /// </summary>
        public override bool Instantiate()
        {
 
            bool result = base.Instantiate();
            if (result)
            {
                DialogView.Settings settings = new DialogView.Settings(true, false);
                Fill(settings);
                LinkEvents();
            }
            return result;
        }

        /// <summary>
        /// Each subscription here has a matching unsubscription in UnLinkEvents. Offer-list
        /// removals refill the offers and then refresh counts and timers, in that order.
        /// </summary>
        public override void LinkEvents()
        {
            Toolbox.Instance.PaymentManager.OnBuyingCompleted += AddResourcesAfterPurchase;
            Toolbox.Instance.PaymentManager.OnBuyingCanceled += CancelLastBuying;
            Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.UpdateAfterRemoving += FillOffers;
            Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.UpdateAfterRemoving += Update;
            base.LinkEvents();
        }

        /// <summary>
        /// Fills the whole dialog: base settings and title first, then the scroll area sizing, then
        /// every section, and last the scroll position and block state.
        /// </summary>
        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            _view.TitleView.Title.SetKey("Title_txt_money");
            Vector4 mainScrollClipRegion = _view.MainScrollPanel.baseClipRegion;
            Vector3 mainScrollPosition = _view.MainScrollPanel.transform.localPosition;

            // Widens the scroll panel to the overlay's resizable panel. With widths 1280 and 1000
            // the difference is 280: the panel moves right by 140, and the clip region width (the
            // z component in NGUI) grows by 280, so the visible area stays centred.
            UIPanel interactableSpace = Toolbox.Instance.OverlayMainPanel.View.ResizableMainPanel;
            float difference = interactableSpace.width - _view.MainScrollPanel.width;
            mainScrollPosition = mainScrollPosition + new Vector3(difference / 2.0f, 0.0f, 0.0f);
            mainScrollClipRegion = mainScrollClipRegion + new Vector4(0.0f, 0.0f, difference, 0.0f);
            _view.MainScrollPanel.transform.localPosition = mainScrollPosition;
            _view.MainScrollPanel.baseClipRegion = mainScrollClipRegion;
			// Sections must exist before SetMode, because SetMode looks up their transforms and
			// the first offer view of a subtype.
			FillNoContent();
            FillOffers();
            FillCoins();
            FillCrystalls();
            Update();

            SetMode((Item as BuyCurrencyDialogItem).ActiveMode);

            // If a purchase started by the player is still running when the dialog opens, buttons
            // and loader start blocked.
            Block(Toolbox.Instance.PaymentManager.IsManuallyStartedTransactionInProcess);
        }

        /// <summary>
        /// Row index into the admin character types and the emotion played by the character shown
        /// in the empty state.
        /// </summary>
        const int _noContentCharacterTypeId = 2;
        const CharacterEmotion _noContentCharacterAnimation = CharacterEmotion.Sad;
        CharacterBaseController _noContentCharacterController;

        /// <summary>
        /// Creates a character controller, renders its head view into a texture and puts it and the
        /// localized text into the no-content panel. ClearDialog later destroys this controller and
        /// releases the texture.
        /// </summary>
        private void FillNoContent()
        {
			_noContentCharacterController = Toolbox.Instance.AdminData.CharacterTypes.Rows[_noContentCharacterTypeId]
			    .Create()
			    .CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Heads);
			_noContentCharacterController.Instantiate();
			_noContentCharacterController.PlayAnimation(CharacterType.AnimationEmotions[_noContentCharacterAnimation]);
			_view.NoContentCharacterTexture.gameObject.SetActive(true);
			_view.NoContentCharacterTexture.mainTexture = _noContentCharacterController.AsTexture();
			_view.NoConentText.text = Localization.Get("buying_no_crystalls", true).FormatSpecialArgs();
		}

        /// <summary>
        /// Pools of spawned slot views, reused across refills by index; entries past the current
        /// data count are hidden, not destroyed. _selectedOffers lists the offers shown, in the
        /// same order as _instancedOffers.
        /// </summary>
        List<BuyCurrencySlotView> _instancedCrystalls;
        List<BuyCurrencySlotView> _instancedCoins;
        List<BuyCurrencyOfferView> _instancedOffers;
        List<BuyCurrencyOffer> _selectedOffers;

        /// <summary>
        /// Picks the offers to show and binds them to pooled views. Returns at once if the player
        /// data has no offer table. The countdown chain is stopped here and restarted by
        /// UpdateTimers at the end.
        /// </summary>
        private void FillOffers()
        {
            if (Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers == null)
            {
                return;
            }
            ClearUpdateTimer();
            if (_selectedOffers == null)
            {
                _selectedOffers = new List<BuyCurrencyOffer>();
            }
            else
            {
                _selectedOffers.Clear();
            }

            // Works on a sorted copy, so the player data's row order is left as it is.
            List<BuyCurrencyOffer> offers = new List<BuyCurrencyOffer>();
            offers.AddRange(Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.Rows);
            offers.Sort(BuyCurrencyOffer.ComparerInstance);
            // Walks the sorted offers until both quotas are full. Example: five novice then two
            // common offers, none expired, gives the first three novice and both common offers,
            // five in all. Offers with no time left, or of another subtype, are skipped.
            for (int i = 0, u = 0, v = 0; i < offers.Count && (u < NoviceOffersMaxCount || v < CommonOffersMaxCount); i++)
            {
                BuyCurrencyOffer offer = offers[i];
                if (offer.TimeBeforeExpire > 0)
                {
                    if (offer.Subtype == BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_NOVICE && u < NoviceOffersMaxCount)
                    {
                        _selectedOffers.Add(offer);
                        ++u;
                    }
                    else if (offer.Subtype == BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_OFFER && v < CommonOffersMaxCount)
                    {
                        _selectedOffers.Add(offer);
                        ++v;
                    }
                }
            }

            // Hide every pooled offer view first; the loop below shows again only as many as were
            // selected.
            for (int i = 0; i < _instancedOffers.Count; i++)
            {
                _instancedOffers[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < _selectedOffers.Count; i++)
            {
                BuyCurrencyOffer currentOffer = _selectedOffers[i];
                BuyCurrencyOfferView offerView = null;
                // New views are added under the main grid with a zero-padded name; for i = 3 the
                // name is "aaa_0003".
                if (i >= _instancedOffers.Count)
                {
                    GameObject gridChild = NGUITools.AddChild(_view.MainGrid.gameObject, _offerPrefab);
                    gridChild.name = "aaa_" + i.ToString("D4");

                    offerView = gridChild.GetComponent<BuyCurrencyOfferView>();
                    _instancedOffers.Add(offerView);
                }
                else
                {
                    offerView = _instancedOffers[i];
                    offerView.gameObject.SetActive(true);
                }
                // The subtype is stored on the view so SetMode can find the first novice or common
                // view.
                offerView.Subtype = currentOffer.Subtype;
                offerView.MainTitle.SetKey(currentOffer.Name);
                offerView.BackgroundButton.ColorizeButton(true, currentOffer.BackgroundColor, currentOffer.BackgroundColor);
                offerView.BackgroundImage.SetSprite(currentOffer.BackgroundImage);
                // The special mark and the sparkle are shown only when the offer has a mark
                // localization key.
                bool showSpecialMark = !string.IsNullOrEmpty(currentOffer.SpecialMarkLocalizationKey);
                offerView.SpecialMarkObject.SetActive(showSpecialMark);
                offerView.SparkleObject.SetActive(showSpecialMark);
                offerView.SpecialMarkLocalize.SetKey(currentOffer.SpecialMarkLocalizationKey);

                // If the store has no matching product, the price text and cost are left as they
                // were.
                Product product = currentOffer.AsProduct();
                if (product != null)
                {
                    offerView.BuyButton.Fill(product.metadata.localizedPriceString);
                    offerView.BuyButton.Cost = 999;
                }

                // Running totals for coins and crystals; every other reward gets its own entry in
                // the extra-rewards grid.
                Requirement coins = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CoinsType, 0);
                Requirement crystalls = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, 0);
                bool anotherRewards = false;

                // Clears the extra-reward entries from an earlier fill of a reused view; Destroy
                // takes effect at the end of the frame.
                List<GameObject> children = offerView.AdditionalRewardsGrid.gameObject.GetChildren();
                while (children.Count > 0)
                {
                    UnityEngine.Object.Destroy(children[0]);
                    children.RemoveAt(0);
                }

                // Example: rewards of 100 coins, 50 coins, 10 crystals and 2 of another item give
                // coin label "150", crystal label "10" and one extra entry showing "2".
                for (int j = 0; j < currentOffer.Rewards.Count; j++)
                {
                    Requirement reward = currentOffer.Rewards[j];
                    bool toAdditinalGrid = false;
                    if (reward.Type == RequirementType.RESOURCE)
                    {
                        if (reward.Element == coins.Element)
                        {
                            coins.Count += reward.Count;
                        }
                        else if (reward.Element == crystalls.Element)
                        {
                            crystalls.Count += reward.Count;
                        }
                        else
                        {
                            toAdditinalGrid = true;
                        }
                    }
                    else
                    {
                        toAdditinalGrid = true;
                    }

                    if (toAdditinalGrid)
                    {
                        GameObject gridChild = NGUITools.AddChild(offerView.AdditionalRewardsGrid.gameObject, _offerAdditinalRewardPrefab);
                        gridChild.name = j.ToString("D4");

                        BuyCurrencyOfferProductView productView = gridChild.GetComponent<BuyCurrencyOfferProductView>();
                        productView.ProductIcon.SetSprite(reward.GetPrefabForUIName());
                        productView.Count.text = reward.Count.ToString("N0");
                    }
                    // The extra-rewards block is shown if at least one reward went to that grid.
                    anotherRewards |= toAdditinalGrid;
                }
                offerView.CoinsObject.SetActive(coins.Count > 0);
                offerView.CoinsCountLabel.text = coins.Count.ToString("N0");
                offerView.CrystallsObject.SetActive(crystalls.Count > 0);
                offerView.CrystallsCountLabel.text = crystalls.Count.ToString("N0");
                offerView.AdditionalRewardsObject.SetActive(anotherRewards);
                // Both grids are marked for repositioning because their children may have changed.
                offerView.MainCurrenciesGrid.repositionNow = true;
                offerView.AdditionalRewardsGrid.repositionNow = true;
                offerView.BackgroundButton.onClick.Clear();
                offerView.BuyButton.onClick.Clear();
                // currentOffer is declared inside the loop body, so each view's handler captures
                // its own offer. Old handlers are cleared first so reused views do not buy an
                // offer bound earlier.
                EventDelegate listener = new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound(MusicType.Click);
                    Block(true);
                    // Subscribed once per click and removed in RemoveOffer itself, so the bought
                    // offer is taken off the list when the purchase completes.
                    Toolbox.Instance.PaymentManager.OnBuyingCompleted += RemoveOffer;
                    Toolbox.Instance.PaymentManager.BuyProduct(currentOffer);
                });
                offerView.BackgroundButton.onClick.Add(listener);
                offerView.BuyButton.onClick.Add(listener);
            }
            // Fills the countdown labels now and starts the one-tick refresh chain.
            UpdateTimers();
        }

        /// <summary>
        /// Fills the crystal section with real-money packs from the admin data, up to
        /// CrystallsMaxCount. Missing or empty admin data hides the grid and flags the section.
        /// </summary>
        private void FillCrystalls()
        {
            if (Toolbox.Instance.AdminData.BuyCurrencyTypes != null && Toolbox.Instance.AdminData.BuyCurrencyTypes.Rows.Count > 0)
            {
                _view.CrystallsGrid.gameObject.SetActive(true);
                List<BuyCurrencyType> availableCurrencyTypes = new List<BuyCurrencyType>();
                // When the player flag FirstTimeBoughtCurrency is set, the first admin row goes
                // into this list, and rows in this list are skipped below.
                if (Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeBoughtCurrency)
                {
                    availableCurrencyTypes.Add(Toolbox.Instance.AdminData.BuyCurrencyTypes.Rows.First().Value);
                }

                for (int i = 0; i < _instancedCrystalls.Count; i++)
                {
                    _instancedCrystalls[i].gameObject.SetActive(false);
                }
                // i walks the admin rows and p counts the slots filled, so skipped rows use no
                // slot and at most six packs are shown.
                for (int i = 0, p = 0; i < Toolbox.Instance.AdminData.BuyCurrencyTypes.Rows.Count && p < CrystallsMaxCount; i++)
                {
                    BuyCurrencyType currentPackData = Toolbox.Instance.AdminData.BuyCurrencyTypes.Rows.ElementAt(i).Value as BuyCurrencyType;
                    // Matching is by Id against the skip list.
                    if (availableCurrencyTypes.Find(x => x.Id == currentPackData.Id) == null)
                    {
                        BuyCurrencySlotView slotView = null;
                        // Pooled slots are indexed by p, not i, so the shown slots stay packed
                        // from index zero.
                        if (p >= _instancedCrystalls.Count)
                        {
                            GameObject gridChild = NGUITools.AddChild(_view.CrystallsGrid.gameObject, _gridCurrencyItemPrefab);
                            gridChild.name = p.ToString("D4");

                            slotView = gridChild.GetComponent<BuyCurrencySlotView>();
                            _instancedCrystalls.Add(slotView);
                        }
                        else
                        {
                            slotView = _instancedCrystalls[p];
                            slotView.gameObject.SetActive(true);
                        }
                        slotView.MainTitle.SetKey(currentPackData.Name);
                        slotView.Subtitle.SetKey("Shop_txt_diamonds");
                        slotView.PackIcon.SetSprite(currentPackData.BackgroundImage);
                        Requirement firstItem = currentPackData.Rewards.First();
                        slotView.IconCurrency.SetSprite(firstItem.GetPrefabForUIName());
                        slotView.CountLabel.text = firstItem.Count.ToString("N0");
                        slotView.BuyForInnerButton.gameObject.SetActive(false);
                        slotView.BuyForRealButton.gameObject.SetActive(true);
                        // Price and click handlers are set only when the store has the product;
                        // otherwise the slot stays visible and the crystal section is flagged.
                        Product product = currentPackData.AsProduct();
                        if (product != null)
                        {
                            slotView.BuyForRealButton.Fill(product.metadata.localizedPriceString);
                            slotView.BuyForRealButton.Cost = 999;
                            EventDelegate.Callback callback = delegate
                            {
                                // The check is made when clicked, so a click during a running
                                // purchase does nothing.
                                if (!Toolbox.Instance.PaymentManager.IsManuallyStartedTransactionInProcess)
                                {
                                    Toolbox.Instance.MusicManager.AudioController.PlaySound(MusicType.Click);
                                    Block(true);
                                    Toolbox.Instance.PaymentManager.BuyProduct(currentPackData);
                                }
                            };
                            slotView.BackgroundButton.onClick.Clear();
                            slotView.BuyForRealButton.onClick.Clear();
                            slotView.BackgroundButton.onClick.Add(new EventDelegate(callback));
                            slotView.BuyForRealButton.onClick.Add(new EventDelegate(callback));
                        }
                        else
                        {
                            SystemInformationController.Debug("Crystals not found in store");
                            _substateErrors[BuyCurrencyDialogItem.Mode.Crystals] = true;
                        }
                        p++;
                    }
                }
                _view.CrystallsGrid.repositionNow = true;
            }
            else
            {
                // Update runs here so the no-content view reflects the new flag straight away.
                SystemInformationController.Debug("Crystals admin data error");
                _view.CrystallsGrid.gameObject.SetActive(false);
                _substateErrors[BuyCurrencyDialogItem.Mode.Crystals] = true;
                Update();
            }
        }

        /// <summary>
        /// Fills the coin section with packs bought for crystals, up to CoinsMaxCount. Each slot
        /// shows the first purchasable item and a crystal-priced button.
        /// </summary>
        private void FillCoins()
        {
            if (Toolbox.Instance.AdminData.BuyCoins != null && Toolbox.Instance.AdminData.BuyCoins.Count > 0)
            {
                _view.CoinsGrid.gameObject.SetActive(true);

                for (int i = 0; i < _instancedCoins.Count; i++)
                {
                    _instancedCoins[i].gameObject.SetActive(false);
                }
                // Here the admin index and slot index are the same, because no coin pack is
                // skipped.
                for (int i = 0; i < Toolbox.Instance.AdminData.BuyCoins.Count && i < CoinsMaxCount; i++)
                {
                    BuyCoin_Proto currentPackData = Toolbox.Instance.AdminData.BuyCoins[i];
                    BuyCurrencySlotView slotView = null;
                    if (i >= _instancedCoins.Count)
                    {
                        GameObject gridChild = NGUITools.AddChild(_view.CoinsGrid.gameObject, _gridCurrencyItemPrefab);
                        gridChild.name = i.ToString("D4");

                        slotView = gridChild.GetComponent<BuyCurrencySlotView>();
                        _instancedCoins.Add(slotView);
                    }
                    else
                    {
                        slotView = _instancedCoins[i];
                        slotView.gameObject.SetActive(true);
                    }
                    slotView.MainTitle.SetKey(currentPackData.Name);
                    slotView.Subtitle.SetKey("Shop_txt_coins");
                    slotView.PackIcon.SetSprite(currentPackData.SpriteForUI);
                    Requirement firstItem = new Requirement(currentPackData.ItemsForPurchasing.First());
                    slotView.IconCurrency.SetSprite(firstItem.GetPrefabForUIName());
                    slotView.CountLabel.text = firstItem.Count.ToString("N0");
                    slotView.BuyForInnerButton.gameObject.SetActive(true);
                    slotView.BuyForRealButton.gameObject.SetActive(false);
                    // The inner-currency button shows the purchase label with the crystal icon,
                    // and its cost is the pack's cost count.
                    slotView.BuyForInnerButton.Fill(Localization.Get("Buttons_offer_purchase", true), Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.PrefabForUIName);
                    slotView.BuyForInnerButton.Cost = currentPackData.Cost.Count;
                    // currentPackData and slotView are declared inside the loop body, so each
                    // handler uses its own pack and its own button position.
                    EventDelegate.Callback callback = delegate
                    {
                        Toolbox.Instance.MusicManager.AudioController.PlaySound(MusicType.Click);
                        Requirement cost = new Requirement(currentPackData.Cost);
                        // If the player has enough crystals, they are spent. If not, the dialog
                        // switches to the crystal section and scrolls there instead.
                        if (Toolbox.Instance.RequirementsManager.Has(cost))
                        {
                            // The grant runs inside the Spend callback, so items are added only
                            // after spending finishes: items are handed to BuyAdditionalResources
                            // with the cost and an analytics subtype, each item is dropped from
                            // the button's position, and the counts are refreshed.
                            Toolbox.Instance.RequirementsManager.Spend(new Requirement(currentPackData.Cost), null,
                            delegate() 
                            {
                                List<Requirement> resources = new List<Requirement>();
                                for (int q = 0; q < currentPackData.ItemsForPurchasing.Count; q++)
                                {
                                    resources.Add(new Requirement(currentPackData.ItemsForPurchasing[q]));
                                }
                                Toolbox.Instance.PlayerObserverData.ResourceItems.BuyAdditionalResources(resources, new Requirement(currentPackData.Cost), AnalyticEventSubtype.BoughtAdditionalResources_CurrencyDialog);
                                for (int q = 0; q < currentPackData.ItemsForPurchasing.Count; q++)
                                {
                                    Toolbox.Instance.RequirementsManager.DropAndCollect(new Requirement(currentPackData.ItemsForPurchasing[q]), slotView.BuyForInnerButton.transform.position);
                                }
                                Update();
                            });
                        }
                        else
                        {
                            // Changes the item's ActiveMode, so later mode-based logic such as the
                            // completion sound also sees Crystals.
                            BuyCurrencyDialogItem item = Item as BuyCurrencyDialogItem;
                            item.ActiveMode = BuyCurrencyDialogItem.Mode.Crystals;
                            Update();
                            SetMode(item.ActiveMode);
                        }
                    };
                    slotView.BackgroundButton.onClick.Clear();
                    slotView.BuyForInnerButton.onClick.Clear();
                    slotView.BackgroundButton.onClick.Add(new EventDelegate(callback));
                    slotView.BuyForInnerButton.onClick.Add(new EventDelegate(callback));
                }
                _view.CoinsGrid.repositionNow = true;
            }
            else
            {
                SystemInformationController.Debug("Coins admin data error");
                _substateErrors[BuyCurrencyDialogItem.Mode.Coins] = true;
                _view.CoinsGrid.gameObject.SetActive(false);
                Update();
            }
        }

        /// <summary>
        /// Scrolls the main panel so the section for activeMode is in view. cellWidthResult is the
        /// width of one row of that section: the offer cap times the main grid cell width, or cells
        /// per line times cell width for the currency grids.
        /// </summary>
        private void SetMode(BuyCurrencyDialogItem.Mode activeMode)
        {
            Transform target = null;
            Transform container = _view.MainScrollPanel.transform;
            float cellWidthResult = 0.0f;
            BuyCurrencyOfferView firstOfferView = null;
            // For offer modes the target is the first pooled view of that subtype; with no
            // selected offers or no such view, target stays null and only the reset below happens.
            switch (activeMode)
            {
                case BuyCurrencyDialogItem.Mode.NovicePackOffers:
                    if (_selectedOffers != null && _selectedOffers.Count > 0 && _instancedOffers != null)
                    {
                        firstOfferView = _instancedOffers.FirstOrDefault(x => x.Subtype == BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_NOVICE);
                        if (firstOfferView != null)
                        {
                            target = firstOfferView.transform;
                        }
                    }
                    cellWidthResult = _view.MainGrid.cellWidth * NoviceOffersMaxCount;
                    break;
                case BuyCurrencyDialogItem.Mode.CommonOffers:
                    if (_selectedOffers != null && _selectedOffers.Count > 0 && _instancedOffers != null)
                    {
                        firstOfferView = _instancedOffers.FirstOrDefault(x => x.Subtype == BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_OFFER);
                        if (firstOfferView != null)
                        {
                            target = firstOfferView.transform;
                        }
                    }
                    cellWidthResult = _view.MainGrid.cellWidth * CommonOffersMaxCount;
                    break;
                case BuyCurrencyDialogItem.Mode.Crystals:
                    target = _view.CrystallsGrid.transform;
                    cellWidthResult = _view.CrystallsGrid.cellWidth * _view.CrystallsGrid.maxPerLine;
                    break;
                case BuyCurrencyDialogItem.Mode.Coins:
                    target = _view.CoinsGrid.transform;
                    cellWidthResult = _view.CoinsGrid.cellWidth * _view.CoinsGrid.maxPerLine;
                    break;
            }
            // The scroll is reset first, so the offset below is measured from the start position,
            // not added to an earlier scroll.
            _view.MainScroll.ResetPosition();
            if (target != null)
            {
                Vector3 position = container.InverseTransformPoint(target.position);
                // Shifts the target so its row is centred in the overlay panel. With a panel width
                // of 1280 and a row of 3 × 300 = 900, x is reduced by 640 - 450 = 190.
                position.x -= Toolbox.Instance.OverlayMainPanel.View.ResizableMainPanel.width / 2.0f - cellWidthResult / 2.0f;
                position -= GameObject.transform.localScale;
                // Moving the panel by -position and adding position.x to clipOffset.x scrolls the
                // content while the clip window stays in place on screen, as NGUI scroll panels
                // expect.
                container.localPosition -= position;
                Vector4 clipOffset = _view.MainScrollPanel.clipOffset;
                clipOffset.x += position.x;
                _view.MainScrollPanel.clipOffset = clipOffset;
            }
        }

        /// <summary>
        /// Refreshes the owned coin and crystal labels, the no-content view, the main grid layout,
        /// and restarts the countdown chain.
        /// </summary>
        public override void Update()
        {
            BuyCurrencyDialogItem item = Item as BuyCurrencyDialogItem;

            _view.HaveCoinsCountLabel.text = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CoinsType, 0), true).ToString("N0");
            _view.HaveCrystallsCountLabel.text = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, 0), true).ToString("N0");

            // The empty state needs all four sections flagged; any section that filled keeps it
            // hidden.
            _view.NoContentObject.SetActive(_substateErrors[BuyCurrencyDialogItem.Mode.NovicePackOffers] && _substateErrors[BuyCurrencyDialogItem.Mode.CommonOffers]
                && _substateErrors[BuyCurrencyDialogItem.Mode.Crystals] && _substateErrors[BuyCurrencyDialogItem.Mode.Coins]);
            
            _view.MainGrid.Reposition();
            UpdateTimers();
        }

        /// <summary>
        /// Removes the pending listener, refreshes labels, then registers itself again with
        /// interval 1, so at most one listener is ever pending and the chain runs until
        /// ClearUpdateTimer breaks it.
        /// </summary>
        private void UpdateTimers()
        {
            if (_updateTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_updateTimer);
                _updateTimer = null;
            }
            if (_selectedOffers != null && _selectedOffers.Count > 0)
            {
                // Only views that have a selected offer at the same index are updated; the others
                // were hidden by FillOffers.
                for (int i = 0; i < _instancedOffers.Count; i++)
                {
                    BuyCurrencyOfferView offerView = _instancedOffers[i];
                    if (_selectedOffers.Count > i)
                    {
                        BuyCurrencyOffer currentOffer = _selectedOffers[i];
                        offerView.TimerObject.SetActive(currentOffer.IsShowTimer);
                        offerView.TimerLabel.text = TimeUtils.FormatTime(currentOffer.TimeBeforeExpire);
                    }
                }
            }

            _updateTimer = TimerDispatcher.Instance.AddListner(1, UpdateTimers);
        }

        /// <summary>
        /// Unsubscribes itself first, so it handles one completion per offer click. Only offer
        /// purchases are removed, from both the shown list and the player data, followed by a
        /// refill.
        /// </summary>
        private void RemoveOffer(BuyCurrencyBase currencyProduct)
        {
            Toolbox.Instance.PaymentManager.OnBuyingCompleted -= RemoveOffer;
            if (currencyProduct is BuyCurrencyOffer)
            {
                BuyCurrencyOffer offer = currencyProduct as BuyCurrencyOffer;
                _selectedOffers.Remove(offer);
                Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.RemoveOffer(offer);
                FillOffers();
            }
        }

        /// <summary>
        /// Hands each reward of the bought product to DropAndCollect at the origin, then runs the
        /// success path that closes the dialog. A null product is logged and reported as a UI
        /// error, and the dialog stays open.
        /// </summary>
        private void AddResourcesAfterPurchase(BuyCurrencyBase currencyProduct)
        {
            Toolbox.Instance.PaymentManager.ClearBuyingCompletionListener();
            if (currencyProduct != null)
            {
                for (int i = 0; i < currencyProduct.Rewards.Count; i++)
                {
                    Toolbox.Instance.RequirementsManager.DropAndCollect(currencyProduct.Rewards[i], Vector3.zero);
                }
                CallbackBuyCurrency();
            }
            else
            {
                Debug.Log("[IAP] Payed for some kind of Currency, that not found in admin data");
                SystemInformationController.Error(global::Message.MessageModule.USER_INTERFACE, SystemInternalError.SYSTEM_UI_UNKNOWN_ERROR);
            }
            // Unblocks in both cases, which also refreshes the view through BlockAllButtons.
            Block(false);
        }

        /// <summary>
        /// On cancel the completion listener is cleared and the buttons and loader are released; no
        /// reward is given.
        /// </summary>
        private void CancelLastBuying()
        {
            Toolbox.Instance.PaymentManager.ClearBuyingCompletionListener();
            Block(false);
        }

        public void SetSuccessBuyingCallback(System.Action callback)
        {
            _successBuyingCallback = callback;
        }

        /// <summary>
        /// Refreshes counts, runs the external callback if one is set, plays the resource sound for
        /// a coin or crystal mode (offer modes play none), and then closes the dialog.
        /// </summary>
        private void CallbackBuyCurrency()
        {
            BuyCurrencyDialogItem item = Item as BuyCurrencyDialogItem;
            Update();
            if (_successBuyingCallback != null)
            {
                _successBuyingCallback.Invoke();
            }
            switch (item.ActiveMode)
            {
                case BuyCurrencyDialogItem.Mode.Coins:
                    Toolbox.Instance.AdminData.ResourceTypes.CoinsType.PlayGetResource();
                    break;
                case BuyCurrencyDialogItem.Mode.Crystals:
                    Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.PlayGetResource();
                    break;
            }
            Close();
        }

        /// <summary>
        /// Toggles the cost buttons and the full-screen loader together, so neither stays blocked
        /// without the other.
        /// </summary>
        private void Block(bool shouldBeBlocked)
        {
            BlockAllButtons(shouldBeBlocked);
            Toolbox.Instance.UserInterfacesManagerController.BlockWithLoader(shouldBeBlocked);
        }

        /// <summary>
        /// Finds every ButtonWithCost under the dialog when called, including ones created by later
        /// refills.
        /// </summary>
        private void BlockAllButtons(bool shouldBeBlocked)
        {
            ButtonWithCost[] buttons = GameObject.GetComponentsInChildren<ButtonWithCost>();
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].EnableButton(!shouldBeBlocked, true);
            }
            // Refreshes after unblocking so labels show balances changed during the purchase.
            if (!shouldBeBlocked)
            {
                Update();
            }
        }

        /// <summary>
        /// Removes the same handlers LinkEvents added, so a reopened dialog does not get events
        /// twice.
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            Toolbox.Instance.PaymentManager.OnBuyingCompleted -= AddResourcesAfterPurchase;
            Toolbox.Instance.PaymentManager.OnBuyingCanceled -= CancelLastBuying;
            Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.UpdateAfterRemoving -= Update;
            Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.UpdateAfterRemoving -= FillOffers;
        }

        /// <summary>
        /// Stops the countdown chain first so no tick touches views being cleared, then releases
        /// the character texture and controller. It destroys the extra-reward entries of every
        /// pooled offer view and empties the selected list before the base cleanup.
        /// </summary>
        protected override void ClearDialog()
        {
            ClearUpdateTimer();

            _view.NoContentCharacterTexture.gameObject.SetActive(false);
            _view.NoContentCharacterTexture.mainTexture = null;
			if(_noContentCharacterController != null)
			{
				_noContentCharacterController.Destroy();
			}

            for (int i = 0; i < _instancedOffers.Count; i++)
            {
                List<GameObject> children = _instancedOffers[i].AdditionalRewardsGrid.gameObject.GetChildren();
                while (children.Count > 0)
                {
                    UnityEngine.Object.Destroy(children[0]);
                    children.RemoveAt(0);
                }
            }
            if (_selectedOffers != null)
            {
                _selectedOffers.Clear();
            }
            base.ClearDialog();
        }

        /// <summary>
        /// Same removal as at the start of UpdateTimers, without registering again.
        /// </summary>
        private void ClearUpdateTimer()
        {
            if (_updateTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_updateTimer);
                _updateTimer = null;
            }
        }
    }
}
