/*
 * Confirmation popup for moving from one community to another. Show records the target, fills both
 * icons and the formatted message, and opens the window. Closing hides it; pressing yes closes it
 * the same way and then raises OnYesClicked with the recorded target. WindowIsActiveDontCloseIt
 * stays true from Show until one of those two buttons is pressed.
 */
using Assets.NGUIUtils;
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Entities
{
    public class CommunityChangeConfirmWindow : MonoBehaviour
    {

        [SerializeField]
        private UIButton _closeButton;

        [SerializeField]
        private UIButton _yesButton;

        [SerializeField]
        private CommunityIconView _iconFrom;

        [SerializeField]
        private CommunityIconView _iconTo;

        [SerializeField]
        private UILabel _moveToText;

        //-------------------------------------------
        public event Action<CommunityItem> OnYesClicked;
        //-------------------------------------------
        public bool WindowIsActiveDontCloseIt { get; private set; }
        /// <summary>
        /// Set by Show and handed to OnYesClicked subscribers when yes is pressed.
        /// </summary>
        CommunityItem _communityTo;
        readonly string _textMoveTo = "Community_Join_Already_Text_2";
        //-----------------------------------------------
        private void Awake()
        {
            _closeButton.onClick.Clear();
            _closeButton.onClick.Add(new EventDelegate(HandleOnCloseClicked));

            _yesButton.onClick.Clear();
            _yesButton.onClick.Add(new EventDelegate(HandleOnYesClicked));
        }
        //------------------------
        public void Show(CommunityItem from, CommunityItem to)
        {
            WindowIsActiveDontCloseIt = true;
            _communityTo = to;
            _iconFrom.SetIconView(from.Icon);
            _iconTo.SetIconView(to.Icon);
            gameObject.SetActive(true);
            // The localized text is used as a format string with the target's title as argument 0;
            // a null or empty result is put on the label without formatting.
            string text = Localization.Get(_textMoveTo, true);
            if (!string.IsNullOrEmpty(text))
            {
                text = string.Format(text, to.Title);
            }
            _moveToText.text = text;
        }
        //------------------------------------------
        private void HandleOnCloseClicked()
        {
            WindowIsActiveDontCloseIt = false;
            gameObject.SetActive(false);
        }
        //------------------------
        private void HandleOnYesClicked()
        {
            // Closing first clears the flag and hides the window before subscribers run, so they
            // see the window already closed.
            HandleOnCloseClicked();
            if (OnYesClicked != null)
            {
                OnYesClicked(_communityTo);
            }
        }

    }
}
