/*
 * Shows a bottom panel of sticker packs and of the stickers in the chosen pack, and raises onSend
 * when the user taps a sticker. Awake builds the pools and sizes the grid for the current
 * orientation. Each time the object is enabled, it reloads the packs sorted by SortOrder and
 * auto-selects the first one, which fetches that pack's stickers asynchronously. Pack and sticker
 * views are recycled through two lists and a hidden child container instead of being destroyed.
 * Hide, or a press on the touch blocker outside the panel, closes it, clears the selected pack and
 * raises onClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONOEnum = ELVONO.ELVONOEnum;
using ELVONO.Models;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIStickersView : UIComponent 
    {
        /// <summary>
        /// Panel heights per orientation: each is stored in height and also used as the
        /// background's top offset.
        /// </summary>
        private const int HEIGHT_PORTRAIT = 448;
        private const int HEIGHT_LANDSCAPE = 386;
        private const int STICKER_GRID_SPACING = 10;
        /// <summary>
        /// Column counts for the constrained grid; UpdateView divides the usable width by these to
        /// get a square cell size.
        /// </summary>
        private const int STICKER_GRID_COLUMNS_PORTRAIT = 4;
        private const int STICKER_GRID_COLUMNS_LANDSCAPE = 8;

        [SerializeField]
        private Image background;
        [SerializeField]
        private Image touchBlocker;
        [SerializeField]
        private ScrollRect stickerScroll;
        [SerializeField]
        private GridLayoutGroup stickersGridLayout;
        [SerializeField]
        private ScrollRect bundleScroll;
        [SerializeField]
        private HorizontalLayoutGroup bundleLayout;

        [Serializable]
        public class SendEvent : UnityEvent<IFIZZSticker>
        {
        }
        public SendEvent onSend;
        public UnityEvent onClose;

        /// <summary>
        /// Starts at the portrait value until Initialize calls UpdateView; AdjustBlockerSize reads
        /// it when the panel is shown.
        /// </summary>
        private float height = HEIGHT_PORTRAIT;
        public float Height
        {
            get { return height; }
        }

        private UISticker stickerPrefab;
        private UIStickerPack stickerPackPrefab;
        /// <summary>
        /// Inactive parent for pooled views, so recycled items neither render nor take part in
        /// either layout group.
        /// </summary>
        private RectTransform pooledObjContainer;

        /// <summary>
        /// Free lists of idle views; GetStickerFromPool and GetStickerPackFromPool take from index
        /// 0, and the return methods append.
        /// </summary>
        private List<UISticker> reuseableStickers;
        private List<UIStickerPack> reuseablePacks;

        private IFIZZStickerPackItem selectedPack;
        private UIStickerPack selectedPackView;
        /// <summary>
        /// True while a FetchStickers call is pending; OnPackClicked ignores clicks then, so two
        /// fetches cannot fill the grid at once.
        /// </summary>
        private bool isLoadingStickers;
        private int stickerRequestId;

        protected override void Awake() 
        {
            base.Awake();
            Initialize();
        }

        /// <summary>
        /// Awake runs before the first OnEnable, so the pools and prefabs exist before LoadPacks
        /// uses them; every Show re-enables the object and therefore rebuilds the pack list.
        /// </summary>
        private void OnEnable()
        {
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateView);
            LoadPacks();
        }

        private void OnDisable()
        {
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateView);
        }

        public void Show()
        {
            // Already visible: returning here skips a second reload and re-layering.
            if (isActiveAndEnabled)
            {
                return;
            }

            gameObject.SetActive(true);
            // Moves the panel to the end of its parent's children, so it draws over its siblings.
            transform.SetAsLastSibling();

            AdjustBlockerSize();
        }


        public void Hide()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            // Clearing the selection lets OnPackClicked accept the first pack again when LoadPacks
            // auto-selects it on the next Show.
            selectedPack = null;
            isLoadingStickers = false;
            stickerRequestId++;
            onClose.Invoke();
            gameObject.SetActive(false);
        }


        private void Initialize()
        {                  
            // UpdateView's landscape branch treats this rect's anchors as safe-area insets, so the
            // safe area is applied first.
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());

            reuseablePacks = new List<UIStickerPack>();
            reuseableStickers = new List<UISticker>();

            UpdateView(FIZZUISDK.Instance.CanvasScaler.Orientation);

            LoadPrefabs();
            AddTouchBlockerListener();

            pooledObjContainer = new GameObject("PooledObjs", typeof(RectTransform)).GetComponent<RectTransform>();
            // The container is made inactive before it is parented, and worldPositionStays is
            // false, so it takes local coordinates under this panel.
            pooledObjContainer.gameObject.SetActive(false);
            pooledObjContainer.transform.SetParent(transform, false);
        }

        private void LoadPrefabs()
        {
            stickerPackPrefab = Utils.LoadPrefabs<UIStickerPack>("Widgets/Stickers/StickerPack");
            stickerPrefab = Utils.LoadPrefabs<UISticker>("Widgets/Stickers/Sticker");
        }

        /// <summary>
        /// Face-up, face-down and unknown orientations match neither branch and leave the previous
        /// layout unchanged.
        /// </summary>
        private void UpdateView(DeviceOrientation deviceOrientation)
        {
            if (deviceOrientation == DeviceOrientation.Portrait ||
                 deviceOrientation == DeviceOrientation.PortraitUpsideDown)
            {
                height = HEIGHT_PORTRAIT;
                background.rectTransform.offsetMax = Vector2.up * HEIGHT_PORTRAIT;
               
               stickersGridLayout.spacing = Vector2.one * STICKER_GRID_SPACING;
               stickersGridLayout.constraintCount = STICKER_GRID_COLUMNS_PORTRAIT;

                // Portrait example: a current width of 1080 gives (1080 − 50) / 4 = 257.5 per
                // square cell.
                float stickerSize = (FIZZUISDK.Instance.CanvasScaler.CurrentResolution.x - 50.0f) / STICKER_GRID_COLUMNS_PORTRAIT;
                stickersGridLayout.cellSize = Vector2.one * stickerSize;
            }
            else if (deviceOrientation == DeviceOrientation.LandscapeLeft ||
                        deviceOrientation == DeviceOrientation.LandscapeRight)
            {
               RectTransform parentRect = gameObject.GetComponent<RectTransform>();
 
               Vector2 refResolution = Vector2.zero;
               Utils.CalcRectTransformDimensions(parentRect, ref refResolution);
               
               // Landscape example: with a reference width of 2000 and anchors of 0.05 and 0.95,
               // the left and right insets are each 100, so the safe width is 1800.
               float safeAreaInsetLeft = refResolution.x * parentRect.anchorMin.x;
               float safeAreaInsetRight = (1- parentRect.anchorMax.x) * refResolution.x;
               float safeWidthInReferenceResolution = refResolution.x - safeAreaInsetLeft - safeAreaInsetRight;   

               // The insets are rescaled to the current resolution: with a current width of 2436,
               // (2000 − 1800) × 2436 / 2000 = 243.6.
               float safeAreaInsetsInCurrentResolution = (refResolution.x - safeWidthInReferenceResolution) * 
                                                       (FIZZUISDK.Instance.CanvasScaler.CurrentResolution.x / refResolution.x);  

                height = HEIGHT_LANDSCAPE;
                background.rectTransform.offsetMax = Vector2.up * HEIGHT_LANDSCAPE;

                stickersGridLayout.spacing = Vector2.one * STICKER_GRID_SPACING;
                stickersGridLayout.constraintCount = STICKER_GRID_COLUMNS_LANDSCAPE;
                
                // Continuing the example: (2436 − 243.6 − 90) / 8 = 262.8 per cell across 8
                // columns.
                float stickerSize = (FIZZUISDK.Instance.CanvasScaler.CurrentResolution.x - safeAreaInsetsInCurrentResolution - 90.0f) / STICKER_GRID_COLUMNS_LANDSCAPE;
                stickersGridLayout.cellSize = Vector2.one * stickerSize;
            }

            AdjustBlockerSize();
        }

        private void LoadPacks()
        {
            // Every shown view goes back to the pool before the rebuild; the stickers go too
            // because the auto-selected first pack refetches them.
            ReturnAllPacksToPool();
            ReturnAllStickerToPool();

            List<IFIZZStickerPackItem> list = FIZZSDKWrapper.GetStickerPacks();
            // The list returned by the wrapper is sorted in place by ascending SortOrder.
            list.Sort((IFIZZStickerPackItem pack1, IFIZZStickerPackItem pack2) =>
            {
                return (pack1.SortOrder).CompareTo(pack2.SortOrder);
            });

            for (int i = 0; i < list.Count; i++)
            {
                var packModel = list[i];

                UIStickerPack packView = GetStickerPackFromPool();
                packView.transform.SetParent(bundleLayout.transform, false);
                packView.gameObject.name = packModel.SortOrder.ToString();
                packView.SetData(packModel);
                // Assigning the handler, rather than adding one, keeps recycled views from
                // collecting duplicate handlers.
                packView.onClick = OnPackClicked;

                // The first pack in sort order is selected automatically; an empty list leaves
                // both the bar and the grid empty.
                if (i == 0)
                {
                    OnPackClicked(packView, packModel);
                }
            }

            bundleScroll.horizontalNormalizedPosition = 0;
        }

        private void LoadStickers(IFIZZStickerPackItem pack)
        {
            // The flag is set before the request and cleared inside the current request's callback
            // on both the success and the error path; on error the grid stays empty.
            isLoadingStickers = true;
            int requestId = ++stickerRequestId;

            ReturnAllStickerToPool();

            FIZZSDKWrapper.FetchStickers(pack.ItemId, delegate(List<IFIZZSticker> stickers, ELVONOError error)
            {
                if (requestId != stickerRequestId)
                {
                    return;
                }

                if (error == null)
                {
                    stickers.Sort((IFIZZSticker sticker1, IFIZZSticker sticker2) =>
                    {
                        // Stickers are shown in ascending Postion order, and each view is named
                        // after that value.
                        return (sticker1.Postion).CompareTo(sticker2.Postion);
                    });

                    for (int i = 0; i < stickers.Count; i++)
                    {
                        var stickerModel = stickers[i];

                        UISticker stickerView = GetStickerFromPool();
                        stickerView.transform.SetParent(stickersGridLayout.transform, false);
                        stickerView.gameObject.name = stickerModel.Postion.ToString();
                        stickerView.SetData(stickerModel, true, false);
                        stickerView.onClick = OnStickerClicked;
                    }
                }

                isLoadingStickers = false;

            });

            // This runs right after the request is issued, possibly before the callback has filled
            // the grid.
            stickerScroll.verticalNormalizedPosition = 1;
        }
       

        private void OnPackClicked(UIStickerPack packView, IFIZZStickerPackItem pack)
        {
            // Re-clicking the selected pack, or clicking any pack while a fetch is pending, does
            // nothing.
            if ((selectedPack != null && selectedPack.Equals(pack)) || isLoadingStickers)
            {
                return;
            }

            if (selectedPackView != null)
            {
                selectedPackView.SetIsSelected(false);
            }

            selectedPack = pack;
            selectedPackView = packView;
            selectedPackView.SetIsSelected(true);

            LoadStickers(selectedPack);
        }

        private void OnStickerClicked(UISticker view, IFIZZSticker model)
        {
            if (onSend != null)
            {
                 onSend.Invoke(model);
            }
        }

        private void AddTouchBlockerListener()
        {
            // The touch blocker must carry an EventTrigger component; the PointerDown entry added
            // here hides the panel.
            EventTrigger eventTrigger = touchBlocker.GetComponent<EventTrigger>();

            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener(OnTouchBlockerPressDown);

            eventTrigger.triggers.Add(entry);
        }

        private void OnTouchBlockerPressDown(BaseEventData data)
        {
            Hide();
        }

        
        private void ReturnAllPacksToPool()
        {
            var views = bundleLayout.GetComponentsInChildren<UIStickerPack>();
            foreach(var view in views)
            {
                ReturnStickerPackToPool(view);
            }
        }
        private UIStickerPack GetStickerPackFromPool()
        {
            UIStickerPack item = null;
            if (reuseablePacks.Count > 0)
            {
                item = reuseablePacks[0];
                reuseablePacks.RemoveAt(0);
            }
            else
            {
                // New instances have no parent; the caller reparents them into the bar or the
                // grid.
                item = Instantiate(stickerPackPrefab.gameObject).GetComponent<UIStickerPack>();
            }

            return item;
        }
        private void ReturnStickerPackToPool(UIStickerPack pack)
        {
            // Reparenting under the inactive container is what hides a pooled view, and it removes
            // the view from GetComponentsInChildren results on the layouts.
            pack.transform.SetParent(pooledObjContainer, false);
            reuseablePacks.Add(pack);
        }

        
        private void ReturnAllStickerToPool()
        {
            var stickerViews = stickersGridLayout.GetComponentsInChildren<UISticker>();
            foreach(var stickerView in stickerViews)
            {
                ReturnStickerToPool(stickerView);
            }
        }
        private UISticker GetStickerFromPool()
        {
            UISticker item = null;
            if (reuseableStickers.Count > 0)
            {
                item = reuseableStickers[0];
                reuseableStickers.RemoveAt(0);
            }
            else
            {
                item = Instantiate(stickerPrefab.gameObject).GetComponent<UISticker>();
            }

            return item;
        }
        private void ReturnStickerToPool(UISticker sticker)
        {
            sticker.transform.SetParent(pooledObjContainer, false);
            reuseableStickers.Add(sticker);
        }

        private void AdjustBlockerSize()
        {
            // The blocker's bottom edge is raised above the panel: 448 + 70 = 518 units in
            // portrait, 386 + 70 = 456 in landscape. It is computed in Show and on each layout
            // update, from height as it is at that moment.
            touchBlocker.rectTransform.offsetMin = Vector2.up * (height + 70);
        }

    }
}
