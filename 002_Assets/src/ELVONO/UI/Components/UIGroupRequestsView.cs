/*
 * Shows the pending join requests for one room in a slide-in screen. ShowRequests stores the room
 * id and pushes the view into the router history with a 0.25-second slide from the right. Show and
 * refresh pass the id to requestsView, which does the listing. The back button slides the view out
 * in the same direction.
 */
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIGroupRequestsView : UITransitableComponent
    {
        [SerializeField] Image topBarBg;
        [SerializeField] Text titleLabel;
        [SerializeField] Button backButton;
        [SerializeField] UIRequestsView requestsView;

        /// <summary>
        /// Set by ShowRequests before Show, so LoadUI has the id when OnUIShow runs.
        /// </summary>
        string roomId = null;

        protected override void Awake()
        {
            base.Awake();

            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            LoadUI();
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();

            backButton.onClick.AddListener(OnBackButtonPressed);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            backButton.onClick.RemoveListener(OnBackButtonPressed);
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            LoadUI();
        }

        public void ShowRequests(string roomId)
        {
            this.roomId = roomId;

            UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
            // pushState records this view in the router history as it slides in.
            Show(RouterHistoryMode.pushState, config);
        }

        //Private Functions
        void LoadUI()
        {
            // Listing and loading are left to requestsView; this view only supplies the room id.
            requestsView.ShowPendingRoomRequests(roomId);
        }

        void OnBackButtonPressed()
        {
            UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }
    }
}
