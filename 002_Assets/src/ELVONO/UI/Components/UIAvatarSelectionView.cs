/*
 * Shows a scrollable, slide-in panel of avatar cells and tracks which one is selected. Each time
 * the panel is shown it re-runs initialization, destroys the previous cells, fetches the avatar
 * list, builds one cell per avatar and marks the one passed to ShowAvatarSelection. Tapping a cell
 * routes back through OnAvatarSelected, which moves the highlight and raises avatarSelectedEvent.
 * Closing raises avatarUpdatedEvent and avatarUIClosedEvent with the final choice and slides the
 * panel down. The background height follows device orientation through a listener that is added on
 * enable and removed on disable.
 */
using ELVONO.UI.Core;
using ELVONO.UI.Config;
using ELVONO.Models;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIAvatarSelectionView : UITransitableComponent
    {
        [SerializeField] private ScrollRect avatarsScrollRect;
        [SerializeField] private Image overlayImage;
        [SerializeField] private Image backgroundImage;

        private IList<ELVONOAvatarInfo> avatars;
        private ELVONOAvatarInfo selectedAvatarInfo;

        /// <summary>
        /// avatarSelectedEvent fires on every tap with the tapped avatar, while the other two fire
        /// once on close with the last choice.
        /// </summary>
        public AvatarSelectionEvent avatarSelectedEvent;
        public AvatarSelectionEvent avatarUpdatedEvent;
        public AvatarSelectionEvent avatarUIClosedEvent;

        private UIAvatarSelectionCellView avatarSelectionCellView;
        private UIAvatarSelectionCellView selectedAvatarSelectionCellView;
        /// <summary>
        /// Maps each listed avatar to its cell. LoadUI fills it and ResetUI empties it, and an
        /// avatar repeated in the list makes Add throw.
        /// </summary>
        private Dictionary<ELVONOAvatarInfo, UIAvatarSelectionCellView> avatarSelectionCells;

        [Serializable]
        public class AvatarSelectionEvent : UnityEvent<ELVONOAvatarInfo>
        {
        }

        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        private void Start()
        {
            if (applyConfig)
            {
                UpdateConfiguration(UIConfig.avatarSelectionViewConfig);
            }
        }

        public void UpdateConfiguration(UIAvatarSelectionViewConfig config)
        {
            backgroundImage.UpdateConfiguration(config.backgroundImageConfig);
            overlayImage.UpdateConfiguration(config.overlayImageConfig);
        }

        private void Initialize()
        {
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
            // Initialize also runs on every show, so the dictionary and the prefab are created
            // only on the first call and kept afterwards.
            if (avatarSelectionCells == null)
            {
                avatarSelectionCells = new Dictionary<ELVONOAvatarInfo, UIAvatarSelectionCellView>();
            }
            LoadResources();
            UpdateViewOrientation(FIZZUISDK.Instance.CanvasScaler.Orientation);
        }

        private void LoadResources()
        {
            if (avatarSelectionCellView == null)
            {
                avatarSelectionCellView = Utils.LoadPrefabs<UIAvatarSelectionCellView>("Widgets/AvatarSelectionCell");
            }
        }

        private void UpdateViewOrientation(DeviceOrientation orientation)
        {
            // Only the height changes and the width is kept: it is 430 in either portrait and 290
            // in either landscape. Face-up, face-down or unknown orientations leave the last
            // height in place.
            if (orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown)
            {
                backgroundImage.rectTransform.sizeDelta = new Vector2(backgroundImage.rectTransform.sizeDelta.x, 430.0f);
            }
            else if (orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight)
            {
                backgroundImage.rectTransform.sizeDelta = new Vector2(backgroundImage.rectTransform.sizeDelta.x, 290.0f);
            }
        }

        #region Overrode
        public override void OnUIShow()
        {
            base.OnUIShow();
            Initialize();
            // Old cells must be destroyed before LoadUI adds new ones, or the content would grow
            // with each show and Add would fail on avatars already in the dictionary.
            ResetUI();
            avatars = FIZZSDKWrapper.GetAvatarList();
            LoadUI();
            // The dim overlay turns on 0.1 seconds after showing. Unity's Invoke finds
            // EnableOverlayImage by name, so the method must keep that name.
            Invoke("EnableOverlayImage", 0.1f);
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateViewOrientation);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateViewOrientation);
        }
        #endregion

        public void ShowAvatarSelection(ELVONOAvatarInfo selectedAvatarInfo)
        {
            // Stored first so that LoadUI can mark this avatar's cell when the cells are built.
            this.selectedAvatarInfo = selectedAvatarInfo;
            UITransitionSlideOnTop.Config enterConfig = new UITransitionSlideOnTop.Config(0f, UITransitionSlide.SlideDirection.bottom);
            Show(RouterHistoryMode.pushState, enterConfig);
        }

        public void OnAvatarSelected(ELVONOAvatarInfo selected, UIAvatarSelectionCellView cell)
        {
            // A null avatar is ignored. Otherwise the old cell is unselected before the new one
            // becomes current, and listeners hear of the choice before the new cell shows as
            // selected.
            if (selected != null)
            {
                if (selectedAvatarSelectionCellView != null)
                {
                    selectedAvatarSelectionCellView.UnSelect();
                }
                selectedAvatarSelectionCellView = cell;
                selectedAvatarInfo = selected;
                if (avatarSelectedEvent != null)
                {
                    avatarSelectedEvent.Invoke(selectedAvatarInfo);
                }
                selectedAvatarSelectionCellView.Select();
            }
        }

        public void OnCloseButtonPressed()
        {
            if (avatarUpdatedEvent != null)
            {
                avatarUpdatedEvent.Invoke(selectedAvatarInfo);
            }
            if (avatarUIClosedEvent != null)
            {
                avatarUIClosedEvent.Invoke(selectedAvatarInfo);
            }
            // Clearing the overlay to fully transparent removes the dimming before the slide-out
            // begins.
            overlayImage.color = new Color(0, 0, 0, 0);
            UITransitionSlideOut.Config closeConfig = new UITransitionSlideOut.Config(0f, UITransitionSlide.SlideDirection.bottom);
            Hide(closeConfig);
        }

        #region UI Components
        private void LoadUI()
        {
            if (avatars != null)
            {
                foreach (var avatar in avatars)
                {
                    UIAvatarSelectionCellView item = Instantiate(avatarSelectionCellView);
                    item.gameObject.SetActive(true);
                    // Passing false keeps the cell's local layout values instead of preserving its
                    // world position under the scroll content.
                    item.transform.SetParent(avatarsScrollRect.content, false);
                    item.transform.localScale = Vector3.one;
                    item.SetAvatar(avatar);
                    item.OnAvatarTappedAction = OnAvatarSelected;
                    avatarSelectionCells.Add(avatar, item);
                }
                UpdateSelectedAvatarCellConfig();
            }
        }

        private void UpdateSelectedAvatarCellConfig()
        {
            foreach (var kvp in avatarSelectionCells)
            {
                // Compares each key with the avatar handed to ShowAvatarSelection using ==. The
                // cell shows as selected only if that object equals the list entry under this
                // comparison.
                if (kvp.Key == selectedAvatarInfo)
                {
                    kvp.Value.ApplySelectedConfiguration();
                }
                else
                {
                    kvp.Value.ApplyUnselectedConfiguration();
                }
            }
        }

        private void ResetUI()
        {
            // Destroy previously created avatar cells
            foreach(UIAvatarSelectionCellView cellView in avatarSelectionCells.Values)
            {
                Destroy(cellView.gameObject);
            }
            avatarSelectionCells.Clear();
        }
        #endregion

        private void EnableOverlayImage()
        {
            overlayImage.color = new Color(0, 0, 0, 0.5f);
        }
    }
}
