/*
 * Shows topics as a button bar and the chosen topic's items in a scrolling list. Showing or
 * refreshing the view fetches topic titles from FIZZSDKWrapper and builds one tab per title.
 * Pressing a tab fetches that topic's items, stores them in _data and asks the scroll rect to
 * redraw. The scroll rect then pulls rows back through the ICustomScrollRectDataSource methods.
 * Tapping the overlay slides the view out, and hiding it empties _data.
 */
using System.Collections.Generic;
using ELVONO.Models;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UITopicsView : UITransitableComponent, ICustomScrollRectDataSource
    {
        [SerializeField]
        private Image overlayImage;

        [SerializeField]
        private UIButtonBar buttonBar;

        [SerializeField]
        private CustomScrollRect scrollrect;

        /// <summary>
        /// Rows now shown. The whole list is replaced on each tab press and read by index in
        /// GetListItem, so it must stay non-null whenever the scroll rect may ask for rows.
        /// </summary>
        private List<IFIZZTopicItem> _data;
        private IUITopicsDataSource topicsDataSource;
        /// <summary>
        /// Prefab template loaded once in Initialize. Rows are clones of it, never this object
        /// itself.
        /// </summary>
        private UITopicItemView topicItemView;

        protected override void Awake()
        {
            base.Awake();

            Initialize();
            _data = new List<IFIZZTopicItem>();
        }

        // UITComponent Methods
        public override void OnUIEnable()
        {
            base.OnUIEnable();

            // Listeners are added on enable and removed in OnUIDisable in the same pairs, so the
            // two hooks must stay balanced.
            buttonBar.onBarItemPressed.AddListener(OnBarItemPressed);
            overlayImage.GetComponent<Button>().onClick.AddListener(OnTouchOverlay);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            buttonBar.onBarItemPressed.RemoveListener(OnBarItemPressed);
            overlayImage.GetComponent<Button>().onClick.RemoveListener(OnTouchOverlay);
        }

        // UIView Methods
        public override void OnUIShow()
        {
            base.OnUIShow();

            LoadButtonBar(FIZZSDKWrapper.GetTopicTitles());
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            // After this, GetItemCount reports 0 until a tab is pressed again.
            _data.Clear();
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();
            LoadButtonBar(FIZZSDKWrapper.GetTopicTitles());
        }

        // Private Methods
        private void Initialize()
        {
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());

            _data = new List<IFIZZTopicItem>();

            // Setting up ScrollView
            scrollrect.Initialize(this);
            topicItemView = Utils.LoadPrefabs<UITopicItemView>("Widgets/TopicItem");

            topicsDataSource = FIZZUISDK.Instance.TopicsDataSource;
        }

        private void LoadButtonBar(List<string> topics)
        {
            List<UIButtonBarItemModel> items = new List<UIButtonBarItemModel>();
            foreach (string s in topics)
            {
                // The tab shows localized text but keeps the raw title in data. OnBarItemPressed
                // passes that raw title back to FIZZSDKWrapper as the topic key.
                items.Add(new UIButtonBarItemModel() {text = Registry.localization.GetText(s), data = s});
            }

            buttonBar.SetupTabs(items, string.Empty, false);
        }

        private void OnBarItemPressed(UIButtonBarItemModel selected)
        {
            // A null selection, or one without a topic key, leaves the current rows as they are.
            if (selected == null || string.IsNullOrEmpty(selected.data))
                return;

            List<IFIZZTopicItem> items = FIZZSDKWrapper.GetItemsForTopic(selected.data);
            LoadTopicItems(items);
        }

        private void OnTouchOverlay()
        {
            UITransitionSlideOut.Config config =
                new UITransitionSlideOut.Config(0.15f, UITransitionSlide.SlideDirection.bottom);
            Hide(config);
        }


        private void LoadTopicItems(List<IFIZZTopicItem> items)
        {
            _data = items;
            // The redraw comes after the swap, so the scroll rect re-reads the count and rebinds
            // rows from the new list.
            scrollrect.RefreshContent();
        }

        private void Reset()
        {
            _data.Clear();
        }

        GameObject ICustomScrollRectDataSource.GetListItem(int index, int itemType, GameObject obj)
        {
            // A null obj means no row is available for reuse, so a fresh prefab clone is made.
            // Otherwise the passed object is rebound in place.
            if (obj == null)
            {
                obj = Instantiate(topicItemView.gameObject);
            }

            IFIZZTopicItem item = _data[index];
            RectTransform drawable = null;
            // The drawable stays null when no topics data source was set, and SetData receives
            // that null.
            if (topicsDataSource != null)
            {
                drawable = topicsDataSource.GetTopicItemDrawable(item);
            }

            UITopicItemView itemView = obj.GetComponent<UITopicItemView>();
            itemView.SetData(item, drawable);

            return obj;
        }

        int ICustomScrollRectDataSource.GetItemCount()
        {
            return _data.Count;
        }

        int ICustomScrollRectDataSource.GetItemType(int index)
        {
            // Every row has the same type, 1, so any reused row fits any index.
            return 1;
        }
    }
}
