/*
 * Scene controller for a market building. It loads the prefab named by the market type, and after
 * base instantiation succeeds it builds its object, occupies its grid place and subscribes to
 * input, block, zone-update and rewarded-ad events. A tap bumps the building, then opens the
 * market dialog, a closed-zone popup or a coming-soon dialog depending on level and zone. Zone
 * updates create or refresh the MarketNVT marker for the building. UnLinkEvents removes the block,
 * zone and ad subscriptions that LinkEvents adds.
 */
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class MarketController : PlaceableController, IAnimation
    {
        private InputListener _inputListener;

        public MarketController(MarketItem item, Controller parent)
            : base(item, parent)
        {
            // Resources.Load returns null for a missing name, and InstantiateController then skips
            // building the object.
            Prefab = Resources.Load<GameObject>(item.MarketType.PrefabForSceneName);
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            // Order matters: the object must exist before OccupyPlace, and before LinkEvents reads
            // its InputListener.
            if (result)
            {
                InstantiateController();
                OccupyPlace();
                LinkEvents();
            }

            return result;
        }

        public override void InstantiateController()
        {
            if (Prefab != null)
            {
                base.InstantiateController();
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            MarketItem itemData = Item as MarketItem;
            _inputListener = GameObject.GetComponent<InputListener>();

            // Without an InputListener on the prefab, taps never reach Interact.
            if (_inputListener != null)
            {
                _inputListener.AddListener<PushEvent>(Interact);
            }

            itemData.Block += BlockPlaceableController;
            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones += ShowNVTPoints;
            Toolbox.Instance.ADsManager.OnRewardedVideoAdStartedEvent += itemData.AdsWatchStarted;
            Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent += itemData.AdsWatchedEnded;
        }

        public void ShowNVTPoints()
        {
            var itemData = Item as MarketItem;

            // A marker whose GameObject is gone is rebuilt. Otherwise it is activated and
            // refreshed, and its Update may deactivate it again.
            if ((_shopNVT == null || (_shopNVT != null && _shopNVT.GameObject == null)))
            {
                _shopNVT = new MarketNVT(this.Item as MarketItem, this);
                _shopNVT.Instantiate();
            }
            else
            {
                HideNVTPoint(true);
                _shopNVT.Update();
            }
        }

        public void HideNVTPoint(bool isHided)
        {
            // The argument goes straight to SetActive, so true shows the marker and false hides
            // it.
            if (_shopNVT != null && _shopNVT.GameObject != null)
            {
                _shopNVT.GameObject.SetActive(isHided);
            }
        }

        void BumpIt()
        {
            SwitchAnimation(BumpBuilding);
        }

        public override void Interact(InputEvent e)
        {
            var itemData = (Item as MarketItem);
            BumpIt();


            // The level check comes first. Only an available market has its shape cells, offset to
            // its position, tested against the opened zones.
            if (itemData.IsAvaliableOnThisLevel)
            {
                var cells = GridUtils.CalculatePositionWithShape(itemData.MarketType.Shape, itemData.Position);
                if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(cells))
                {
                    MarketDialogController dialog = MarketDialogController.CreateDialog(new MarketDialogItem(){ MarketItem = itemData, BackgroundType = DialogItem.Background.GeneralBlue});
                    dialog.Instantiate();
                }
                else
                {
                    ComingSoonFabric.InstantiateZoneClosedPopup(cells);
                }
            }
            else
            {
                // The coming-soon text fills a localized template with the level at which the
                // market type becomes available.
                ComingSoonDialogController comingSoonDialog = ComingSoonFabric.CreateDialog(itemData.MarketType.Name, "coming_soon_shop", "tf_tiser_shop", string.Format(global::Localization.Get("coming_soon_everything", true), itemData.MarketType.LevelAvaliable));
                comingSoonDialog.Instantiate();
            }
        }
        const string MainBuilding = "idle";
        const string BumpBuilding = "bump";

        int _animationHash;
        Animator _animator;

        public void SwitchAnimation(string animationName)
        {
            // The animator is looked up again on every switch, so a rebuilt object is picked up.
            _animator = GameObject.GetComponentInChildren<Animator>();

            StopActiveAnimation();

            _animationHash = Animator.StringToHash(animationName);

            PlayActiveAnimation();
        }

        public void PlayActiveAnimation()
        {
            if (_animator != null)
            {
                _animator.Play(_animationHash);
            }
        }

        public void StopActiveAnimation()
        {
            if (_animator != null)
            {
                // Playback is stopped and the idle trigger set before the new state plays, so each
                // bump starts from the idle trigger.
                int idleHash = Animator.StringToHash(MainBuilding);
                _animator.StopPlayback();
                _animator.SetTrigger(idleHash);
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            MarketItem itemData = Item as MarketItem;

            itemData.Block -= BlockPlaceableController;
            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones -= ShowNVTPoints;
            Toolbox.Instance.ADsManager.OnRewardedVideoAdStartedEvent -= itemData.AdsWatchStarted;
            Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent -= itemData.AdsWatchedEnded;
        }

        MarketNVT _shopNVT;
    }
}
