/*
 * Runs in-app currency purchases through Unity Purchasing and settles each one with PlayFab and
 * the game server. Init registers every pack as a consumable. After the store calls OnInitialized,
 * BuyProduct remembers the chosen pack and starts the store purchase. ProcessPurchase caches the
 * transaction in PlayerPrefsData and keeps it Pending, VerifyPurchase checks the receipt with
 * PlayFab, and CompletePurchaseServerQuery sends it to the server over RPCDispatcher.
 * CompletePurchaseServerAnswer then confirms the store transaction, passes the pack to
 * OnBuyingCompleted or drops its rewards, reports to Kongregate and asks the server to close the
 * purchase. IsManuallyStartedTransactionInProcess and _manuallySetBuyingCurrency tell a purchase
 * started in this session apart from one the store delivers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;
using UnityEngine;
using Assets.Common;
using Kongregate;

namespace Assets.Entities
{
    /// <summary>
    /// В случае успешной покупки, параметр transactionID класса Product будет содержать уникальный идентификатор установленной транзакции.
    /// </summary>
    public class IAPPaymentManager : IStoreListener
    {
        /// <summary>
        /// Raised with the bought pack after the server confirms the purchase. When it has no
        /// subscribers, CompletePurchaseServerAnswer drops the pack's rewards itself.
        /// </summary>
        public event Action<BuyCurrencyBase> OnBuyingCompleted;
        /// <summary>
        /// Raised only by CancelPurchase: on a store failure, an exception in BuyProduct, an
        /// unrecognized product, or a failed PlayFab check of a purchase started in this session.
        /// </summary>
        public event Action OnBuyingCanceled;

        /// <summary>
        /// True from BuyProduct's InitiatePurchase until CancelPurchase or
        /// CompletePurchaseServerAnswer resets it. While it is false, ProcessPurchase does not
        /// cache the transaction, and a failed PlayFab check is still forwarded to the server.
        /// </summary>
        public bool IsManuallyStartedTransactionInProcess;

        /// <summary>
        /// The pack picked in BuyProduct. FindCurrencyBase returns it before trying any lookup in
        /// the unfinished-transaction cache.
        /// </summary>
        private BuyCurrencyBase _manuallySetBuyingCurrency;

        private IStoreController mStoreController;          // The Unity Purchasing system.
        private IExtensionProvider mStoreExtensionProvider; // The store-specific Purchasing subsystems.

        /// <summary>
        /// For test purchases
        /// </summary>
        private bool _isSandbox
        {
            get
            {
                // Fixed to false, so every message built here reports IsSandbox = false.
                return false;
            }
        }

        private SystemInternalPlatform _purchasePlatform
        {
            get
            {
                SystemInternalPlatform result = SystemInternalPlatform.SYSTEM_IOS;

                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        result = SystemInternalPlatform.SYSTEM_IOS;
                        break;
                    case RuntimePlatform.Android:
                        result = SystemInternalPlatform.SYSTEM_ANDROID;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Looks up a product by its store-specific id, meaning the iOS or Android id and not the
        /// pack Key. Returns null before OnInitialized has stored the controller, or when no
        /// product matches.
        /// </summary>
        public Product FindProductById(string id)
        {
            Product result = null;

            if (mStoreController != null && mStoreController.products != null && mStoreController.products.all != null)
            {
                result = mStoreController.products.WithStoreSpecificID(id);
            }

            return result;
        }

        /// <summary>
        /// Resolves which pack a receipt belongs to. During a purchase started in this session, the
        /// remembered pack wins whatever the receipt says. Otherwise the cached unfinished
        /// transaction, keyed by the receipt payload, names either a currency type or an offer.
        /// Returns null when nothing matches.
        /// </summary>
        private BuyCurrencyBase FindCurrencyBase(string receipt)
        {
            if (_manuallySetBuyingCurrency != null)
            {
                return _manuallySetBuyingCurrency;
            }
            else 
            { 
                BuyCurrencyBase product = null;

                var unfinishedPurchaseData = PlayerPrefsData.FindUnfinishedTransaction(receipt);
                if (unfinishedPurchaseData != null)
                {
                    // The currency id is checked first, so a record with both ids above zero
                    // resolves to the currency type. ProcessPurchase writes -1 for the id that
                    // does not apply.
                    if (unfinishedPurchaseData.CurrencyId > 0)
                    {
                        BuyCurrencyType productCurrency = null;
                        if (Toolbox.Instance.AdminData.BuyCurrencyTypes.Rows.TryGetValue(unfinishedPurchaseData.CurrencyId, out productCurrency))
                        {
                            product = productCurrency;
                        }
                    }
                    else if (unfinishedPurchaseData.OfferId > 0)
                    {
                        // Offers come from the player's observed data rather than the admin
                        // tables. Find returns null if the offer is no longer listed.
                        product = Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.Rows.Find(x => x.Id == unfinishedPurchaseData.OfferId);
                    }
                }
                else
                {
                    SystemInformationController.Debug("Unfinished purchase don't found in cache. Do u parsed receipt before search?");
                }

                return product;
            }
        }

        /// <summary>
        /// Starts store setup only while no controller is stored. The result arrives asynchronously
        /// in OnInitialized or OnInitializeFailed, and until then BuyProduct fails as not
        /// initialized. A failed init leaves the controller null, so Init can be called again.
        /// </summary>
        public void Init(List<PackId_Proto> currenciesData)
        {
            if (mStoreController == null)
            {
                InitializePurchasing(currenciesData);
            }
        }

        private void InitializePurchasing(List<PackId_Proto> currencies)
        {
            if (IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            for (int i = 0; i < currencies.Count; i++)
            {
                PackId_Proto data = currencies[i];
                // Each pack becomes a consumable, so it can be bought repeatedly. It is registered
                // under its Key with separate App Store and Google Play ids.
                builder.AddProduct(data.Key, ProductType.Consumable, new IDs
                    {
                        { data.IOS, AppleAppStore.Name },
                        { data.Android, GooglePlay.Name },
                    }
                );
            }
            // Passes this object as the listener, so the store reports back through OnInitialized,
            // ProcessPurchase and OnPurchaseFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Both references are set together in OnInitialized.
        /// </summary>
        private bool IsInitialized()
        {
            return mStoreController != null && mStoreExtensionProvider != null;
        }

        /// <summary>
        /// Starts a store purchase for the pack. The two failure branches only report to Kongregate
        /// and leave state and events untouched. An exception also runs CancelPurchase, so
        /// listeners hear of the cancel.
        /// </summary>
        public void BuyProduct(BuyCurrencyBase currencyProduct)
        {
            try
            {
                if (IsInitialized())
                {
                    var product = currencyProduct.AsProduct();

                    if (product != null && product.availableToPurchase)
                    {
                        // Set before InitiatePurchase because the store answers through
                        // ProcessPurchase, which reads these fields to cache the transaction.
                        IsManuallyStartedTransactionInProcess = true;
                        _manuallySetBuyingCurrency = currencyProduct;

                        LogDebug(string.Format("Purchasing product asychronously: '{0}'", product.definition.storeSpecificId));

                        // The analytics start is sent with the pack's fields before the store is
                        // asked, so later FinishPurchase reports follow it.
                        KongregateAPI.GetAPI().Analytics.StartPurchase(product.definition.storeSpecificId, 1, GetDataForAnalytics(_manuallySetBuyingCurrency));

                        mStoreController.InitiatePurchase(product);
                    }
                    else
                    {
                        LogDebug("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                        SendPurchaseResultToKongregate("FAIL", null, null, "product not found or available");
                    }
                }
                else
                {
                    LogDebug("BuyProductID FAIL. Not initialized.");
                    SendPurchaseResultToKongregate("FAIL", null, null, "purchasing not initialized");
                }
            }
            catch (Exception e)
            {
                LogDebug("BuyProductID: FAIL. Exception during purchase. " + e);
                CancelPurchase();
                SendPurchaseResultToKongregate("FAIL", null, null, e.Message);
            }
        }

        public void RestorePurchases()
        {
            if (IsInitialized())
            {
                // Restoring is offered only on Apple platforms. Restored transactions reach
                // ProcessPurchase like new ones, with no in-session flag set. When the store is
                // not initialized, the call does nothing.
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
                {
                    LogDebug("RestorePurchases started ...");
                    var apple = mStoreExtensionProvider.GetExtension<IAppleExtensions>();
                    apple.RestoreTransactions((result) =>
                    {
                        LogDebug("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                    });
                }
                else
                {
                    LogDebug("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
                }
            }
        }

        /// <summary>
        /// Raises the cancel event first, then forgets the pending pack. Later re-delivered
        /// purchases are then treated as not started in this session.
        /// </summary>
        private void CancelPurchase()
        {
            if (OnBuyingCanceled != null)
            {
                OnBuyingCanceled();
            }

            _manuallySetBuyingCurrency = null;
            IsManuallyStartedTransactionInProcess = false;
        }

        /// <summary>
        /// Drops every subscriber of both events. Completed purchases then fall back to dropping
        /// rewards directly.
        /// </summary>
        public void ClearBuyingCompletionListener()
        {
            OnBuyingCompleted = null;
            OnBuyingCanceled = null;
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            LogDebug("OnInitialized: PASS");

            mStoreController = controller;
            mStoreExtensionProvider = extensions;
            // In debug builds only, logs each registered product with its localized price, or
            // marks an empty slot.
            if (Toolbox.Instance.BUILD == BuildMode.DEBUG)
            {
                var products = mStoreController.products.all;
                for (int i = 0; i < products.Length; i++)
                {
                    if (products[i] != null)
                    {
                        var item = products[i];
                        Debug.LogWarning("[IAP PRODUCTS] " + i + " is OK. " + item.definition.storeSpecificId + " " + item.metadata.localizedPrice);
                    }
                    else
                    {
                        Debug.LogWarning("[IAP PRODUCTS] " + i + " is NULL");
                    }
                }
            }
        }

        /// <summary>
        /// Only logs. The controller stays null, so IsInitialized stays false and Init may retry.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            LogDebug("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// Store callback for every purchase, new or re-delivered. A known product is cached when
        /// started here, sent for validation and returned Pending, so the store keeps the
        /// transaction open until CloseLocalPendingPurchase confirms it. An unknown product is
        /// reported, cancelled and returned Complete.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Product product = args.purchasedProduct;

            LogDebug("Bought " + product.definition.storeSpecificId);

            bool validPurchase = false;
            // True if any registered product has the same id under ordinal comparison. For
            // example, a bought "pack_1" checked against registered "pack_1" and "pack_2" gives
            // true, while "Pack_1" gives false.
            for (int i = 0; i < mStoreController.products.all.Length; i++)
            {
                validPurchase |= string.Equals(product.definition.storeSpecificId, mStoreController.products.all[i].definition.storeSpecificId, StringComparison.Ordinal);
            }

            if (validPurchase)
            {
                LogDebug(string.Format("ProcessPurchase: PASS. Product: '{0}'", product.definition.storeSpecificId));

                if (IsManuallyStartedTransactionInProcess)
                {
                    // Keyed by the receipt payload so FindCurrencyBase can recover the pack later.
                    // For an offer with Id 7, this stores currency id -1 and offer id 7.
                    PlayerPrefsData.AddUnfinishedTransaction(
                        new PlayerPrefsData.UnfinishedTransactionData(
                            ParsedReceiptPurchase.ParsePayload(product.receipt),
                            product.definition.storeSpecificId,
                            _manuallySetBuyingCurrency is BuyCurrencyType ? _manuallySetBuyingCurrency.Id : -1,
                            _manuallySetBuyingCurrency is BuyCurrencyOffer ? _manuallySetBuyingCurrency.Id : -1)
                            );
                }

                VerifyPurchase(product);

                return PurchaseProcessingResult.Pending;
            }
            else
            {
                LogDebug(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", product.definition.storeSpecificId));
                SendPurchaseResultToKongregate("FAIL", ParsedReceiptPurchase.ParsePayload(product.receipt), null, "Unrecognized product");
                CancelPurchase();
            }

            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Sends the Google Play receipt JSON and signature to PlayFab. Success forwards the
        /// purchase to the game server as purchased; failure goes to PlayfabValidationFailed. Both
        /// outcomes arrive in the callbacks, after this method has returned.
        /// </summary>
        private void VerifyPurchase(Product product)
        {
            LogDebug("Something buyed, need to verify. Receipt raw: " + product.receipt);

            string payload = ParsedReceiptPurchase.ParsePayload(product.receipt);

            LogDebug("Parsed payload universal: " + payload);

            ParsedReceiptPurchase parsedReceipt = new ParsedReceiptPurchase(payload);

            // PurchasePrice is in hundredths: a localized price of 4.99 becomes 499 after
            // multiplying by 100 and casting to uint.
            PlayFab.PlayFabClientAPI.ValidateGooglePlayPurchase(new PlayFab.ClientModels.ValidateGooglePlayPurchaseRequest
            {
                CurrencyCode = product.metadata.isoCurrencyCode,
                PurchasePrice = (uint)(product.metadata.localizedPrice * 100),
                ReceiptJson = parsedReceipt.ReceiptJSON,
                Signature = parsedReceipt.Signature
            },
            (validateResult) =>
            {
                LogDebug("Playfab validated SUCCESSFULLY");
                CompletePurchaseServerQuery(SystemInternalPurchaseState.SYSTEM_TRANSACTION_PURCHASED, product);
            },
            (error) =>
            {
                PlayfabValidationFailed(product, error);
            });
        }

        /// <summary>
        /// Builds one log line from the PlayFab error, appending each detail entry with its index
        /// and key.
        /// </summary>
        private void PlayfabValidationFailed(Product product, PlayFab.PlayFabError error)
        {
            string errorLog = "Playfab validated FAILED.";
            if (error != null)
            {
                string errorDetail = string.Empty;
                if (error.ErrorDetails != null)
                {
                    for (int i = 0; i < error.ErrorDetails.Count; i++)
                    {
                        KeyValuePair<string, List<string>> item = error.ErrorDetails.ElementAt(i);
                        errorDetail += $" ({i}) K: {item.Key}V: {item.Value}";
                    }
                }

                errorLog += $" Error: [{error.Error}]{error.ErrorMessage} | {errorDetail}";
            }
            LogDebug(errorLog);

            // A purchase started in this session is reported as RECEIPT_FAIL, cancelled and
            // removed from the cache, while the store transaction stays Pending. Any other
            // purchase is still sent to the server as purchased.
            if (IsManuallyStartedTransactionInProcess)
            {
                SystemInformationController.PurchaseFailed(product.definition.storeSpecificId, product.receipt);
                SendPurchaseResultToKongregate("RECEIPT_FAIL", ParsedReceiptPurchase.ParsePayload(product.receipt), product.transactionID, "Validation via Playfab failed. TransactionID:");
                CancelPurchase();
                PlayerPrefsData.RemoveUnfinishedTransaction(ParsedReceiptPurchase.ParsePayload(product.receipt));
            }
            else
            {
                CompletePurchaseServerQuery(SystemInternalPurchaseState.SYSTEM_TRANSACTION_PURCHASED, product);
            }
        }

        /// <summary>
        /// Covers a store-side failure or a user cancel. It only logs and runs CancelPurchase, with
        /// no Kongregate finish report.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            LogDebug(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason.ToString()));

            CancelPurchase();
        }

        /// <summary>
        /// Builds the SYSTEM_COMPLETE_PURCHASE request from the store product and the pack that
        /// FindCurrencyBase resolves, then sends it. Nothing here waits for the reply;
        /// CompletePurchaseServerAnswer receives the server's verdict as arguments.
        /// </summary>
        private void CompletePurchaseServerQuery(SystemInternalPurchaseState transactionState, Product product)
        {
            // Defaults to plain currency. This default is also kept when the pack is unknown, or
            // when an offer subtype matches no case below.
            SystemInternalPurchaseSubtype subtype = SystemInternalPurchaseSubtype.SYSTEM_PURCHASE_SUBTYPE_CURRENCY;
            BuyCurrencyBase foundCurrency = FindCurrencyBase(ParsedReceiptPurchase.ParsePayload(product.receipt));

            // Minus one marks an id that does not apply. A currency pack sets only currencyId, and
            // an offer sets only offerId.
            int currencyId = -1;
            int offerId = -1;

            if (foundCurrency != null)
            {
                if (foundCurrency is BuyCurrencyType)
                {
                    subtype = SystemInternalPurchaseSubtype.SYSTEM_PURCHASE_SUBTYPE_CURRENCY;
                    currencyId = foundCurrency.Id;
                }
                else if (foundCurrency is BuyCurrencyOffer)
                {
                    offerId = foundCurrency.Id;
                    BuyCurrencyOffer finalOffer = foundCurrency as BuyCurrencyOffer;
                    switch (finalOffer.Subtype)
                    {
                        case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_NOVICE:
                            subtype = SystemInternalPurchaseSubtype.SYSTEM_PURCHASE_SUBTYPE_NOVICE_PACK;
                            break;
                        case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_OFFER:
                            subtype = SystemInternalPurchaseSubtype.SYSTEM_PURCHASE_SUBTYPE_COMMON_OFFER;
                            break;
                        case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_SPECIAL_OFFER:
                            subtype = SystemInternalPurchaseSubtype.SYSTEM_PURCHASE_SUBTYPE_SPECIAL_OFFER;
                            break;
                    }
                }
            }
            else
            {
                SystemInformationController.Debug("[IAP] Have not found currently buying product with Id: " + product.definition.storeSpecificId);
            }

            SystemInternalMessage_Proto message = new SystemInternalMessage_Proto
            {
                Function = SystemInternalFunction.SYSTEM_COMPLETE_PURCHASE,
                Purchase = new SystemInternalPurchase_Proto
                {
                    Platform = Toolbox.Instance.Platform,
                    IsSandbox = _isSandbox,
                    Subtype = subtype,
                    ProductIdentifier = product.definition.storeSpecificId,
                    Receipt = ParsedReceiptPurchase.ParsePayload(product.receipt),
                    State = transactionState,
                    TransactionIdentifier = product.transactionID,
                    ConfirmationState = SystemInternalPurchaseConfirmationState.SYSTEM_PURCHASE_CONFIRMATION_PAID,
                    CurrencyId = currencyId,
                    OfferId = offerId
                }
            };

            LogDebug("Start send message TRY TO COMPLETE PURCHASE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.SYSTEM_INTERNAL, message);
        }

        /// <summary>
        /// Handles the server's verdict. Whenever the product is found, the store transaction is
        /// confirmed and the cache entry dropped, on success or failure. On success, the pack goes
        /// to OnBuyingCompleted or its rewards are dropped at Vector3.zero, Kongregate gets
        /// SUCCESS, the server is asked to close the purchase, and the first-currency flag may be
        /// set. The in-session purchase state is cleared at the end either way.
        /// </summary>
        public void CompletePurchaseServerAnswer(bool isSuccess, SystemInternalPurchase_Proto paymentSystemAnswer)
        {
            Product finishedProduct = FindProductById(paymentSystemAnswer.ProductIdentifier);
            if (finishedProduct != null)
            {
                CloseLocalPendingPurchase(finishedProduct);
            }

            if (isSuccess)
            {
                LogDebug("Server checked purchase and said OK");

                if (OnBuyingCompleted != null)
                {
                    OnBuyingCompleted(FindCurrencyBase(paymentSystemAnswer.Receipt));
                }
                else
                {
                    var rewards = FindCurrencyBase(paymentSystemAnswer.Receipt).Rewards;
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        Toolbox.Instance.RequirementsManager.DropAndCollect(rewards[i], UnityEngine.Vector3.zero);
                    }
                }

                ParsedReceiptPurchase p = new ParsedReceiptPurchase(paymentSystemAnswer.Receipt);

                if (isSuccess)
                {
                    SendPurchaseResultToKongregate("SUCCESS", paymentSystemAnswer.Receipt, p.ReceiptJSON, string.Empty, p.Signature);
                }
                else
                {
                    SendPurchaseResultToKongregate("RECEIPT_FAIL", paymentSystemAnswer.Receipt, p.ReceiptJSON);
                }

                // The close request is sent only when the store still knows the product, matching
                // the local confirmation above.
                if (finishedProduct != null)
                {
                    SystemInternalPurchase_Proto message = new SystemInternalPurchase_Proto
                    {
                        ProductIdentifier = paymentSystemAnswer.ProductIdentifier,
                        Subtype = paymentSystemAnswer.Subtype,
                        Receipt = paymentSystemAnswer.Receipt,
                        State = paymentSystemAnswer.State,
                        TransactionIdentifier = paymentSystemAnswer.TransactionIdentifier,
                        ConfirmationState = SystemInternalPurchaseConfirmationState.SYSTEM_PURCHASE_CONFIRMATION_FINISHED
                    };
                    ClosePurchaseServerQuery(message);
                }
                else
                {
                    SystemInformationController.Debug("Can't close purchase! Product with id " + paymentSystemAnswer.ProductIdentifier + " not found");
                }

                // Only a plain currency purchase sets the first-time flag, and only while it is
                // still unset. Offer subtypes leave it unchanged.
                if (isSuccess && 
                    Toolbox.Instance.PlayerObserverData != null && 
                    !Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeBoughtCurrency && 
                    paymentSystemAnswer.Subtype == SystemInternalPurchaseSubtype.SYSTEM_PURCHASE_SUBTYPE_CURRENCY)
                {
                    Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeBoughtCurrency = true;
                }
            }
            else
            {
                LogDebug("Server checked purchase and said VALIDAION ERROR");
            }


            // Reset on both outcomes so the next store callback is not mistaken for this purchase.
            _manuallySetBuyingCurrency = null;
            IsManuallyStartedTransactionInProcess = false;
        }

        /// <summary>
        /// Sends SYSTEM_CLOSE_PURCHASE marked FINISHED. It carries the same product, receipt, state
        /// and transaction id the server returned, plus this device's platform and sandbox flag.
        /// </summary>
        private void ClosePurchaseServerQuery(SystemInternalPurchase_Proto paymentSystemAnswer)
        {
            var message = new SystemInternalMessage_Proto
            {
                Function = SystemInternalFunction.SYSTEM_CLOSE_PURCHASE,
                Purchase = new SystemInternalPurchase_Proto
                {
                    Platform = Toolbox.Instance.Platform,
                    Subtype = paymentSystemAnswer.Subtype,
                    IsSandbox = _isSandbox,
                    ProductIdentifier = paymentSystemAnswer.ProductIdentifier,
                    Receipt = paymentSystemAnswer.Receipt,
                    State = paymentSystemAnswer.State,
                    TransactionIdentifier = paymentSystemAnswer.TransactionIdentifier,
                    ConfirmationState = SystemInternalPurchaseConfirmationState.SYSTEM_PURCHASE_CONFIRMATION_FINISHED
                }
            };
            LogDebug("Start send message TRY TO CLOSE PURCHASE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.SYSTEM_INTERNAL, message);
        }

        public void ClosePurchaseServerAnswer()
        {
        }

        /// <summary>
        /// Finishes a Pending store transaction and removes its cache entry. The cache key is the
        /// given receipt when it is non-empty, otherwise the payload parsed from the product's own
        /// receipt.
        /// </summary>
        private void CloseLocalPendingPurchase(Product product, string parsedReceipt = null)
        {
            mStoreController.ConfirmPendingPurchase(product);

            string finalReceipt = (!string.IsNullOrEmpty(parsedReceipt)) ? parsedReceipt : ParsedReceiptPurchase.ParsePayload(product.receipt);

            PlayerPrefsData.RemoveUnfinishedTransaction(finalReceipt);
        }

        /// <summary>
        /// Closes a pending purchase by store-specific id without contacting any server, using the
        /// passed receipt as the cache key. Unknown ids are only logged.
        /// </summary>
        public void ForceConfirmPurchase(string storeSpecificId, string receipt)
        {
            var confirmedProduct = FindProductById(storeSpecificId);
            if (confirmedProduct != null)
            {
                SystemInformationController.Debug("Forced to close " + storeSpecificId);
                CloseLocalPendingPurchase(confirmedProduct, receipt);
            }
            else
            {
                SystemInformationController.Debug("Don't found product for id " + storeSpecificId + " receipt: " + receipt);
            }

        }

        /// <summary>
        /// Отправка данных о покупке.
        /// Данные о результатах покупки выплывают асинхронно. По-этому будет 2 отправки об успехе/провале.
        /// </summary>
        private void SendPurchaseResultToKongregate(string result, string receipt, string transactionId = "", string explanation = "", string googleSignature = null)
        {
            // Analytics fields come from the pack FindCurrencyBase resolves for this receipt, so
            // they hold empty defaults when it finds none.
            var purchaseFields = GetDataForAnalytics(FindCurrencyBase(receipt));
            LogDebug("Send FinishPurchase analytics to Kong: " + result + " explanation: " + explanation + " purchaseFields: " + purchaseFields);
            if (string.IsNullOrEmpty(googleSignature))
            {
                // The transaction id is appended after a space when present. For example, the
                // explanation "Validation via Playfab failed. TransactionID:" with id "T42" gives
                // "Validation via Playfab failed. TransactionID: T42". The signature overload is
                // used only when a non-empty signature is given.
                KongregateAPI.GetAPI().Analytics.FinishPurchase(result, explanation + ((!string.IsNullOrEmpty(transactionId)) ? " " + transactionId : string.Empty), purchaseFields);
            }
            else
            {
                KongregateAPI.GetAPI().Analytics.FinishPurchase(result, explanation + ((!string.IsNullOrEmpty(transactionId)) ? " " + transactionId : string.Empty), purchaseFields, googleSignature);
            }
            
        }

        /// <summary>
        /// Builds the analytics dictionary for a pack. With a null pack, every value stays null or
        /// zero and only the common fields are added.
        /// </summary>
        private Dictionary<string, object> GetDataForAnalytics(BuyCurrencyBase currencyProduct)
        {
            Debug.Log(currencyProduct);

            int softCount = 0;
            int hardCount = 0;
            string[] internalReward = null;
            string purchaseType = null;
            string productName = null;
            string productID = null;

            if (currencyProduct != null)
            {
                productID = currencyProduct.CostPackId.GetPlatformDependentId();

                var itemsForPurchace = currencyProduct.Rewards;

                if (itemsForPurchace != null && itemsForPurchace.Count > 0)
                {
                    // AnalyticManager splits the rewards into hard and soft currency totals and
                    // also returns the resource list.
                    internalReward = AnalyticManager.GetDeltaResources(itemsForPurchace, out hardCount, out softCount);
                    LogDebug("itemsForPurchace found: hard " + hardCount + " soft " + softCount);
                }
                else
                {
                    LogDebug("itemsForPurchace not found or have no products! itemsForPurchace == null: " + (itemsForPurchace == null));
                }

                // Offers are labelled "Special Offer" and everything else "Regular". The name uses
                // the English localization whatever the player's language.
                purchaseType = currencyProduct is BuyCurrencyOffer ? "Special Offer" : "Regular";
                productName = (currencyProduct is BuyCurrencyOffer ? "Special Offer: " : "Common Purchase: ") + Localization.Get(currencyProduct.Name, "English");
            }

            var purchaseFields = new Dictionary<string, object>
            {
                { "type", purchaseType },
                { "product_id", productID },
                { "context_of_offer", "Currency Store" },
                { "name_of_offer", productName },
                { "resources_change", internalReward },
                { "hard_currency_change", hardCount },
                { "soft_currency_change", softCount }
            };

            // Passed by ref, so AnalyticManager can add to the dictionary or replace it.
            AnalyticManager.AddCommonFields(ref purchaseFields);

            return purchaseFields;
        }

        private void LogDebug(string logString)
        {
            Debug.Log("[IAP] " + logString);
        }

        /// <summary>
        /// Reads store receipts with the Json helper. ParsePayload takes the unified Unity IAP
        /// receipt and returns its Payload string, and the constructor reads the json and signature
        /// fields of a Google Play payload. A missing key throws KeyNotFoundException, and JSON
        /// that is not an object leads to a NullReferenceException.
        /// </summary>
        private class ParsedReceiptPurchase
        {
            public ParsedReceiptPurchase(string parsedPayload)
            {
                var payload = Json.Deserialize(parsedPayload) as Dictionary<string, object>;
                ReceiptJSON = payload["json"] as string;
                Signature = payload["signature"] as string;
            }

            public string ReceiptJSON { get; private set; }

            public string Signature { get; private set; }

            public static string ParsePayload(string json)
            {
                var deserialized = Json.Deserialize(json) as Dictionary<string, object>;
                return deserialized["Payload"] as string;
            }
        }
    }
}
