using System.Linq;
using Assets.Entities;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    // Jobs K1-K3, L1-L5, M1-M3: customisation, purchases, ads and background services, through
    // the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class ShopJobsTests
    {
        const string BuyCurrencyDialog = "UI Root/DialogsParent/BuyCurrencyDialog(Clone)";
        const string FirstPack = BuyCurrencyDialog + "/CrystallsGrid/ScrollView/CrystallsGrid/0000";
        const string SpecialOfferDialog = "UI Root/DialogsParent/SpecialOfferDialog(Clone)";
        const string HudOffer = "UI Root/MainPanel(Clone)/BuyOfferPanel/OfferViews";
        const string CustomizeDialog = "UI Root/DialogsParent/LightTempleDialog(Clone)";
        const string Element = CustomizeDialog + "/ElementsGrid/ScrollView/ElementsGrid/ElementButtonPrefab(Clone)";
        const string BuyElement = CustomizeDialog + "/BuyWidget/_buyButtonForCrystals/_button";

        readonly GameSession _game;

        public ShopJobsTests(GameSession game)
        {
            _game = game;
        }

        // L1: the first real-money pack of the currency dialog; the store answers unpaid, so the
        // purchase is cancelled, nothing is granted and the dialog takes clicks again.
        [Fact]
        public void AnUnpaidPackGrantsNothing()
        {
            var reward = OpenCurrencyDialogAtFirstPack();
            var before = Owned(reward);

            _game.Host(Start.Program.Click(FirstPack + "/BuyForRealButton/_button"));
            _game.Wait(1);

            Assert.False(_game.Toolbox.PaymentManager.IsManuallyStartedTransactionInProcess);
            Assert.Equal(before, Owned(reward));
            Assert.True(Shown(BuyCurrencyDialog));
            _game.Host(Start.Program.Click(BuyCurrencyDialog + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(BuyCurrencyDialog), 10);
        }

        // L1: paid in the store, validated, confirmed by the server (COMPLETE_PURCHASE, then
        // CLOSE_PURCHASE): the pack's reward is granted and the dialog closes.
        [Fact]
        public void APaidPackIsConfirmedByTheServerAndGranted()
        {
            var reward = OpenCurrencyDialogAtFirstPack();
            var before = Owned(reward);

            StandardPurchasingModule.TestOnlyPaid = true;
            try
            {
                _game.Host(Start.Program.Click(FirstPack + "/BuyForRealButton/_button"));
                _game.RunUntil(() => Owned(reward) == before + reward.Count, 20);
            }
            finally
            {
                StandardPurchasingModule.TestOnlyPaid = false;
            }

            Assert.False(_game.Toolbox.PaymentManager.IsManuallyStartedTransactionInProcess);
            Assert.True(_game.Toolbox.PlayerObserverData.PlayerData.Flags.FirstTimeBoughtCurrency);
            _game.RunUntil(() => !Shown(BuyCurrencyDialog), 10);
        }

        // K1-K3: a restored light temple's tap opens the customise dialog. The character's new hat,
        // selected, is marked viewed, bought for crystals and the outfit saved; the shirt, locked by
        // level, offers its unlock instead of its purchase, is unlocked for coins and bought; the full
        // set's reward is collected. The farm as the server holds it is loaded again after.
        [Fact]
        public void TheLightTemplesCustomiseDialogDressesACharacterAndCollectsAFullSetsReward()
        {
            var toolbox = _game.Toolbox;
            var temple = toolbox.DynamicData.LightTempleItem;
            var customize = toolbox.PlayerObserverData.CustomizeManagerItem;
            var character = toolbox.DynamicData.CharacterItems.FindCharacter(1);
            var set = customize.GetSetsForCharacter(character)[0];
            var hat = customize.GetSetElementItem(set.CustomizeSetType.SetElements[0]);
            var shirt = customize.GetSetElementItem(set.CustomizeSetType.SetElements[1]);
            var since = _game.LogCount;
            try
            {
                if (!temple.IsRestored)
                {
                    temple.Restore();
                    _game.RunUntil(() => temple.IsRestored && !temple.IsBlocked, 20);
                }
                _game.Host(Start.Program.Tap("SceneObjectsMainParent/LightTemple(Clone)"));
                _game.RunUntil(() => Shown(Element), 10);
                Assert.True(toolbox.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(CustomizeDialogController)));

                Click(CustomizeDialog + "/CharactersGrid/ScrollView/CharactersGrid/CharacterButtonPrefab(Clone)", Element);
                _game.RunUntil(() => hat.Reviewed, 10);
                Click(BuyElement, BuyElement);
                _game.RunUntil(() => hat.Received && Shown(CustomizeDialog + "/SaveOutfitButton"), 10);
                Click(CustomizeDialog + "/SaveOutfitButton");
                _game.RunUntil(() => _game.Logged(x => x == "OUTFIT SAVED", since), 10);
                Assert.Contains(hat.SetElementType, character.GetEquippedSetElements());

                var coins = Owned(shirt.SetElementType.UnlockPrice);
                Click(Element + "#2");
                Assert.False(Shown(BuyElement));
                Click(CustomizeDialog + "/UnlockWidget/_unlockButton/_button", CustomizeDialog + "/UnlockWidget/_unlockButton/_button");
                _game.RunUntil(() => shirt.Unlocked && Shown(BuyElement), 10);
                Assert.Equal(coins - shirt.SetElementType.UnlockPrice.Count, Owned(shirt.SetElementType.UnlockPrice));
                Click(BuyElement, BuyElement);
                _game.RunUntil(() => shirt.Received && Shown(CustomizeDialog + "/CollectRewardButton"), 10);
                Click(CustomizeDialog + "/CollectRewardButton");
                _game.RunUntil(() => customize.RowsSetItems[set.CustomizeSetType.Id].RewardForSetReceived, 10);
                Assert.True(toolbox.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(RequirementRewardWindowDialogController)));
            }
            finally
            {
                toolbox.UserInterfacesManager.CloseAll();
                toolbox.GoHome();
                _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
                _game.Wait(1); // the camera takes the home farm's size
            }
        }

        // L5: a rewarded video watched for the altar's minigame energy (the altar dialog's watch-ad
        // button): when it ends, the server's answer adds the altar's advertisement energy.
        [Fact]
        public void AWatchedVideoGivesTheAltarItsEnergy()
        {
            var altar = _game.Toolbox.DynamicData.AltarItem;
            var before = altar.OwnProgressCapacityPercents;
            Assert.True(_game.Toolbox.ADsManager.HasReadyADs(ADsManager.PlaceType.AltarMinigameRestoreMinigameEnergy));

            _game.Toolbox.ADsManager.ShowADs(ADsManager.PlaceType.AltarMinigameRestoreMinigameEnergy);
            _game.RunUntil(() => altar.OwnProgressCapacityPercents == before + altar.Type.AdvertisimentEnergyReward, 20);
        }

        // K2, without the crystals: the not-enough-resources dialog, and nothing is bought.
        [Fact]
        public void BuyingASetElementWithoutCrystalsShowsTheNotEnoughDialog()
        {
            var customize = _game.Toolbox.PlayerObserverData.CustomizeManagerItem;
            var element = customize.RowsSetElementItems.Values.First(x => !x.Received);
            var crystals = _game.Toolbox.PlayerObserverData.ResourceItems.Find(element.SetElementType.PurchasePrice.ResourceType);
            var owned = crystals.Count;
            crystals.Count = element.SetElementType.PurchasePrice.Count - 1;
            try
            {
                customize.BuySetElement(element);
                _game.Wait(1);

                Assert.True(_game.Toolbox.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(NotEnoughResourcesDialogController)));
                Assert.False(element.Received);
            }
            finally
            {
                crystals.Count = owned;
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // L2: the HUD's special offer, paid in the store: confirmed by the server, its rewards are
        // granted, the offer is turned off and the dialog closes.
        [Fact]
        public void APaidSpecialOfferIsGrantedAndTurnedOff()
        {
            var offer = OpenHudOffer();
            var reward = offer.Rewards[0];
            var before = Owned(reward);

            StandardPurchasingModule.TestOnlyPaid = true;
            try
            {
                _game.Host(Start.Program.Click(SpecialOfferDialog + "/BuyButton"));
                _game.RunUntil(() => !_game.Toolbox.PlayerObserverData.BuyCurrencyOffers.Rows.Contains(offer), 20);
            }
            finally
            {
                StandardPurchasingModule.TestOnlyPaid = false;
            }

            Assert.Equal(before + reward.Count, Owned(reward));
            _game.RunUntil(() => !Shown(SpecialOfferDialog), 10);
        }

        // L3: an open offer's expiry timer fires: the server turns it off, its dialog closes and
        // the HUD no longer shows it.
        [Fact]
        public void AnExpiredOfferIsTurnedOff()
        {
            var offer = OpenHudOffer();

            offer.MakeExpired();
            _game.RunUntil(() => !_game.Toolbox.PlayerObserverData.BuyCurrencyOffers.Rows.Contains(offer), 20);

            _game.RunUntil(() => !Shown(SpecialOfferDialog), 10);
            Assert.False(Shown(HudOffer) && HostLoop.FindByPath(HudOffer + "/NameLabel").GetComponent<UILabel>().text == Localization.Get(offer.Name));
        }

        // M3: a crystal dropped as a reward flies into the HUD: the crystals counter flashes as it
        // takes it, then settles, and counts it.
        [Fact]
        public void ADroppedCrystalFlashesItsHudCounter()
        {
            var crystal = new Requirement(_game.Toolbox.AdminData.ResourceTypes.CrystallsType, 1);
            var before = Owned(crystal);

            _game.Toolbox.RequirementsManager.DropAndCollect(crystal, Vector3.zero);
            _game.RunUntil(() => Flash("CrystalsPanel") == 1f, 10);
            _game.RunUntil(() => Flash("CrystalsPanel") == 0f, 5);

            Assert.Equal(before + 1, Owned(crystal));
        }

        // M3: the friends dialog's card of a suggested player with an avatar of his own shows it.
        [Fact]
        public void ASuggestedPlayersCardShowsHisOwnAvatar()
        {
            const string dialog = "UI Root/DialogsParent/FriendsDialog(Clone)";
            var friends = _game.Toolbox.FriendsManager;
            _game.RunUntil(() => friends.SujestingFriends.Exists(x => x.AvatarName != FriendableItem.AvatarInnerDefault), 20);
            var player = friends.SujestingFriends.First(x => x.AvatarName != FriendableItem.AvatarInnerDefault);

            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            _game.Host(Start.Program.Click(dialog + "/TabSujestingFriends/Button"));

            var card = HostLoop.FindByPath(dialog + "/OneLineGrid").GetComponentsInChildren<FriendAvatarView>().Single(x => x.Name.text == player.Name);
            Assert.Equal(player.AvatarName, card.Avatar.mainTexture.name);
            _game.Host(Start.Program.Click(dialog + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(dialog), 10);
        }

        // M1: at the start the push service's token is registered with PlayFab.
        [Fact]
        public void ThePushTokenIsRegisteredAtTheStart()
        {
            Assert.True(_game.Logged(x => x == "PlayFab: Push Registration Successful"));
        }

        // M2: a pack's purchase started is reported to the analytics.
        [Fact]
        public void AStartedPurchaseIsReportedToTheAnalytics()
        {
            OpenCurrencyDialogAtFirstPack();
            var since = _game.LogCount;

            _game.Host(Start.Program.Click(FirstPack + "/BuyForRealButton/_button"));
            _game.Wait(1);

            Assert.True(_game.Logged(x => x.StartsWith("[Kongregate analytics] StartPurchase "), since));
            _game.Host(Start.Program.Click(BuyCurrencyDialog + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(BuyCurrencyDialog), 10);
        }

        // Opens the first offer that the HUD shows; answers it.
        BuyCurrencyOffer OpenHudOffer()
        {
            var name = HostLoop.FindByPath(HudOffer + "/NameLabel").GetComponent<UILabel>().text;
            _game.Host(Start.Program.Click(HudOffer + "/Button"));
            _game.RunUntil(() => Shown(SpecialOfferDialog), 10);
            return _game.Toolbox.PlayerObserverData.BuyCurrencyOffers.Rows.First(x => Localization.Get(x.Name) == name);
        }

        // Opens the currency dialog from the HUD's crystals button; answers the reward of the pack
        // in its first slot.
        Requirement OpenCurrencyDialogAtFirstPack()
        {
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/CrystalsPanel/BuyThisResource"));
            _game.RunUntil(() => Shown(FirstPack), 10);
            var title = HostLoop.FindByPath(FirstPack).GetComponent<BuyCurrencySlotView>().MainTitle.GetComponent<UILabel>().text;
            return _game.Toolbox.AdminData.BuyCurrencyTypes.Rows.Values.First(x => x.Name == title).Rewards[0];
        }

        void Click(params string[] paths)
        {
            foreach (var path in paths)
            {
                _game.Host(Start.Program.Click(path));
            }
        }

        static float Flash(string hudPanel)
        {
            var flash = HostLoop.FindByPath("UI Root/MainPanel(Clone)/" + hudPanel + "/FlyObjectInto/FlashWidget");
            return flash == null ? -1f : flash.GetComponent<UIWidget>().alpha;
        }

        static bool Shown(string path)
        {
            var go = HostLoop.FindByPath(path);
            return go != null && go.activeInHierarchy;
        }

        int Owned(Requirement requirement)
        {
            return (int)_game.Toolbox.RequirementsManager.CalculateOwnedCount(requirement, true);
        }
    }
}
