/*
 * Plays a mail intro in three stages on UI panels with DOTween tweens: a new-mail envelope, a list
 * of mails, then the mail content with a ticket and a name input, ending with a scroll toward a
 * loader. Awake stamps each time label with the current time and the ticket registration labels
 * with thirty minutes later. It also measures the loader offset and hides all three panels. Each
 * stage method kills the running stage sequence in _currentAnimationSequence before building its
 * own, so one stage animates at a time, and the list stage chains into the content stage when it
 * completes. Looping tweens for the notification icon and the ticket arrow live in their own
 * fields, so they survive stage changes until something kills them.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public class GameIntroView : MonoBehaviour
    {
        #region constants
        /// <summary>
        /// Durations are in seconds; offsets are local units.
        /// </summary>
        private const float _newMailBackgroundFadingTime = 1f;
        private const float _newMailEnvelopFadingTime = 1f;
        private const float _newMailEnvelopBumpingTime = 0.75f;
        private const float _newMailEnvelopNotificationShowTime = 0.5f;
        private const float _newMailTextFadingTime = 0.4f;
        private const float _newMailTextMovingTime = 1f;
        private const float _allMailsMainMailShowTime = 0.5f;
        /// <summary>
        /// The other mails slide down to this local Y while the main mail unfolds. The out offset
        /// below is four times this value (4 × -292 = -1168) and pushes them away when the content
        /// is shown.
        /// </summary>
        private const float _allMailsOtherMailMoveOffset = -292f;
        private const float _allMailsBeforeBumpPause = 0.5f;
        /// <summary>
        /// The main mail shrinks to 95% and then returns to full size, and each half takes 0.37 s.
        /// </summary>
        private const float _allMailsMainMailBumpSize = 0.95f;
        private const float _allMailsMainMailBumpTime = 0.37f;
        private const float _allMailsOtherMailOutOffset = -1168f;
        private const float _contentMailBackgroundFadingTime = 1f;
        private const float _contentMailScrollToLoaderTime = 5f;
        private const float _mailContentArrowTipBumpingTime = 0.6f;
        #endregion

        #region CachedTween

        /// <summary>
        /// Kept apart from the stage sequence, so killing a stage does not stop these loops.
        /// </summary>
        private Tween _bumpingArrowTween;
        private Sequence _mailContentBumpingTween;

        #endregion
        //-------------------- New mail objects -------------------------

        [SerializeField][Header("NewMail")]
        private UIPanel _newMailPanel;
        [SerializeField] private UIWidget _newMailEnvelop;
        [SerializeField] private UIWidget _newMailNotificationIcon;
        [SerializeField] private UIWidget _newMailText;

        /// <summary>
        /// The text starts this far below its rest position and rises to local zero.
        /// </summary>
        private readonly Vector3 _newMailEnvelopBumpingScale = new Vector3(1.25f, 1.25f, 0f);
        private readonly Vector3 _newMailTextMovingDelta = new Vector3(0f, 250f, 0f);

        [Space(-10)] [Header("Interactive")]
        public UIButton NewMailInteractiveButton;

        //-------------------- All messages objects -------------------------

        [SerializeField] [Header("AllMails")]
        private UIPanel _allMailsPanel;
        [SerializeField] private UIWidget _allMailsTitleObject;
        [SerializeField] private UIWidget _allMailsMainMailObject;
        [SerializeField] private UIWidget _allMailsMainMailSubobject;
        [SerializeField] private Transform _allMailsOtherMailsObject; // only local move is required
        [SerializeField] private UILabel _allMailsFirstMessageTime;
        [SerializeField] private UILabel _allMailsSecondMessageTime;
        [SerializeField] private UILabel _allMailsThirdMessageTime;
        [SerializeField] private UILabel _allMailsForthMessageTime;
        // ---------------------- Mail content ---------------------
        [SerializeField] [Header("MailContent")]
        private UIPanel _mailContentPanel;
        [SerializeField] private UILabel _mailContentTime;
        [SerializeField] private Transform _mailContentTipArrowObject;
        /// <summary>
        /// The ticket arrow swings between its rest state and 1.5x scale at local (0, -40, 0), in
        /// an endless yoyo.
        /// </summary>
        private readonly Vector3 _mailContentArrowTipBumpingScale = new Vector3(1.5f, 1.5f, 0f);
        private readonly Vector3 _mailContentArrowTipBumpingOffset = new Vector3(0f, -40f, 0f);

        [Space(-10)] [Header("Scroll")]
        public UIScrollView MailContentScroll;
        public Transform MailContentScrollChild;

        [Space(-10)] [Header("Ticket")]
        [SerializeField]
        private UILabel _ticketDepartureTime;
        [SerializeField] private UILabel _ticketDepartureDate;
        [SerializeField] private UILabel _ticketMainRegistrationTime;
        [SerializeField] private UILabel _ticketSideRegistrationTime;

        [Header("Ticket Input")]
        [Space(-10)][Header("InputName Block")]
        [SerializeField] private GameObject _inputNameObject;
        public UIInput MainInputNameInput;
        public UILabel SideInputNameLabel;
        [Space(-10)][Header("Other")]
        public UIButton ConfirmNameChangingButton;
        public GameObject ScrollMainMailBorderObject;
        public GameObject PivotForCheckTicketScrollObject;
        // -------------------- Loader animation --------------
        [Header("Loader")]
        public Transform LoaderPivot;
        public UITexture FakeLoaderCloudTexture;
        private Sequence _currentAnimationSequence;
        private Vector3 _fakeLoaderOffset;

        private void Awake()
        {
            // Every time label gets this one "HH:mm" snapshot. The date uses the current culture's
            // short date pattern ("d").
            string curTime = DateTime.Now.ToString("HH:mm");
            // fill all objects
            _allMailsFirstMessageTime.text = curTime;
            _allMailsSecondMessageTime.text = curTime;
            _allMailsThirdMessageTime.text = curTime;
            _allMailsForthMessageTime.text = curTime;
            _mailContentTime.text = curTime;
            _ticketDepartureTime.text = curTime;
            _ticketDepartureDate.text = System.DateTime.Now.ToString("d");

            // Thirty minutes later, e.g. 14:50 becomes 15:20 and 23:45 becomes 00:15. The date
            // label is not advanced in that case.
            var nextTime = DateTime.Now.AddMinutes(30);
            _ticketMainRegistrationTime.text = nextTime.ToString("HH:mm");
            _ticketSideRegistrationTime.text = nextTime.ToString("HH:mm");

            // Measured once from world positions at Awake. Moving these objects later does not
            // update it.
            _fakeLoaderOffset = (LoaderPivot.position - ScrollMainMailBorderObject.transform.position).Abs();

            // Every panel starts hidden until a stage method turns on the ones it needs.
            _newMailPanel.gameObject.SetActive(false);
            _allMailsPanel.gameObject.SetActive(false);
            _mailContentPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// The ContextMenu attribute lets the stage be triggered from the component's menu in the
        /// Unity editor.
        /// </summary>
        [ContextMenu("BumpingEnvelop")]
        public void BumpingEnvelopAnimation()
        {
            // Kill(false) stops the old sequence without completing it, so its OnComplete does not
            // fire. A killed list stage therefore does not chain into the content stage.
            if (_currentAnimationSequence != null)
            {
                _currentAnimationSequence.Kill(false);
                _currentAnimationSequence = null;
            }

            _currentAnimationSequence = DOTween.Sequence();
            _newMailPanel.gameObject.SetActive(true);
            _allMailsPanel.gameObject.SetActive(false);
            _mailContentPanel.gameObject.SetActive(false);

            // Resets the envelope to zero scale and the text to transparent, and hides the icon,
            // so each replay starts from the same look.
            _newMailEnvelop.transform.localScale = Vector3.zero;
            // Offset from the current position. The move below always ends at local zero.
            _newMailText.transform.localPosition -= _newMailTextMovingDelta;
            _newMailText.alpha = 0;
            _newMailNotificationIcon.gameObject.SetActive(false);
            // Timeline: the sound plays at 0 s and the envelope scales in over 0–1 s. The text
            // fades over 0.4 s, joined with a 1 s rise from 1 s to 2 s. A 0.5 s pause follows,
            // then the icon appears at 2.5 s.
            _currentAnimationSequence.AppendCallback(() =>
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("mail");
            })
                .Append(_newMailEnvelop.transform.DOScale(Vector3.one,_newMailEnvelopFadingTime)
                    .SetEase(Ease.Linear))
                //new text fading
                .Append(DOTween.To(() => _newMailText.alpha, x => _newMailText.alpha = x, 1f,
                    _newMailTextFadingTime))
                .Join(_newMailText.transform.DOLocalMove(Vector3.zero, _newMailTextMovingTime)
                    .SetEase(Ease.OutBack))
                //envelop bump
                .AppendInterval(_newMailEnvelopNotificationShowTime)
                .AppendCallback(() =>
                {
                    _newMailNotificationIcon.gameObject.SetActive(true);
                })
                .OnComplete(() =>
                {
                    // The icon pulse starts only after the sequence completes. Any previous pulse
                    // is killed first so repeated calls do not stack. It loops without end (-1)
                    // between its current scale and 1.25.
                    if (_bumpingArrowTween != null)
                    {
                        _bumpingArrowTween.Kill(false);
                        _bumpingArrowTween = null;
                    }
                    _bumpingArrowTween = _newMailNotificationIcon.transform
                        .DOScale(_newMailEnvelopBumpingScale, _newMailEnvelopBumpingTime)
                        .SetEase(Ease.Linear)
                        .SetLoops(-1, LoopType.Yoyo);
                });
        }

        [ContextMenu("StartBumpingAllMessages")]
        public void FillAllMailesAnimation()
        {
            if (_currentAnimationSequence != null)
            {
                _currentAnimationSequence.Kill(false);
                _currentAnimationSequence = null;
            }
            _currentAnimationSequence = DOTween.Sequence();
            // The new-mail panel stays visible under the list while the list fades in. It is
            // hidden right after the fade.
            _newMailPanel.gameObject.SetActive(true);
            _allMailsPanel.gameObject.SetActive(true);
            _mailContentPanel.gameObject.SetActive(false);
            _allMailsPanel.alpha = 0f;
            // The main mail starts collapsed to zero height and unfolds to 1. In the same 0.5 s
            // the other mails slide from zero to -292 and the subline fades in.
            _allMailsMainMailObject.transform.localScale = new Vector3(1f,0f,1f);
            _allMailsOtherMailsObject.localPosition = Vector3.zero;
            _allMailsTitleObject.alpha = 1f;
            _allMailsMainMailSubobject.alpha = 0f;

            // Timeline: a 1 s fade that reuses the envelope fade constant, then the 0.5 s unfold
            // group, a 0.5 s pause and a 0.37 s shrink and restore. That totals 2.74 s before the
            // content stage starts.
            _currentAnimationSequence.Append(DOTween.To(() => _allMailsPanel.alpha, x => _allMailsPanel.alpha = x, 1f, _newMailEnvelopFadingTime))
                .AppendCallback(() =>
                {
                    _newMailPanel.gameObject.SetActive(false);
                })
                .Append(_allMailsMainMailObject.transform.DOScaleY(1, _allMailsMainMailShowTime))
                .Join(_allMailsOtherMailsObject.DOLocalMoveY(_allMailsOtherMailMoveOffset,_allMailsMainMailShowTime))
                .Join(DOTween.To(() => _allMailsMainMailSubobject.alpha, x => _allMailsMainMailSubobject.alpha = x, 1f, _allMailsMainMailShowTime))
                .AppendInterval(_allMailsBeforeBumpPause)
                .Append(_allMailsMainMailObject.transform.DOScale(_allMailsMainMailBumpSize, _allMailsMainMailBumpTime))
                .Append(_allMailsMainMailObject.transform.DOScale(Vector3.one, _allMailsMainMailBumpTime))
                .OnComplete(() => {
                    FillSwitchToSelectedLetterAnimation();
                });
        }

        public void FillSwitchToSelectedLetterAnimation()
        {
            if (_currentAnimationSequence != null)
            {
                _currentAnimationSequence.Kill(false);
                _currentAnimationSequence = null;
            }
            _currentAnimationSequence = DOTween.Sequence();
            _newMailPanel.gameObject.SetActive(false);
            _allMailsPanel.gameObject.SetActive(true);
            _mailContentPanel.gameObject.SetActive(true);
            ConfirmNameChangingButton.gameObject.SetActive(false);

            // The name input block is shown at the start of this stage, and the confirm button is
            // hidden.
            ShowTickenNameInput(true);
        
            _allMailsTitleObject.alpha = 1f;
            // Re-enabled here. FillFlyingToLoaderAnimation disables it before it tweens the scroll
            // child.
            MailContentScroll.enabled = true;
            
            
            // The input value and the side label both start with the same localized prompt.
            var defaultText = Localization.Get("Intro_enter_your_name");

            MainInputNameInput.value = defaultText;
            SideInputNameLabel.text = defaultText;

            // Over 1 s the list's title and main mail fade out and the other mails slide to -1168.
            // After that the list panel is deactivated, and the content panel is already active
            // beneath it.
            _currentAnimationSequence.Append(DOTween.To(() => _allMailsTitleObject.alpha, x => _allMailsTitleObject.alpha = x, 0f, _contentMailBackgroundFadingTime))
                                     .Join(DOTween.To(() => _allMailsMainMailObject.alpha, x => _allMailsMainMailObject.alpha = x, 0f, _contentMailBackgroundFadingTime))
                                     .Join(_allMailsOtherMailsObject.DOLocalMoveY(_allMailsOtherMailOutOffset,_contentMailBackgroundFadingTime))
                .OnComplete(() =>
                {
                    _allMailsPanel.gameObject.SetActive(false);
                });
            
            //  Ticket bumping
            if (_mailContentBumpingTween != null)
            {
                _mailContentBumpingTween.Kill(false);
                _mailContentBumpingTween = null;
            }
            _mailContentBumpingTween = DOTween.Sequence();
            // Both moves target absolute local values, scale 1.5 (linear) and position (0, -40, 0)
            // (InOutQuad), over 0.6 s. The yoyo returns the arrow to wherever it stood when the
            // loop began.
            _mailContentBumpingTween.Append(_mailContentTipArrowObject.transform.DOScale(_mailContentArrowTipBumpingScale,
                    _mailContentArrowTipBumpingTime).SetEase(Ease.Linear))
                .Join(_mailContentTipArrowObject.transform.DOLocalMove(_mailContentArrowTipBumpingOffset,
                    _mailContentArrowTipBumpingTime).SetEase(Ease.InOutQuad))
                .SetLoops(-1, LoopType.Yoyo);
        }

        /// <summary>
        /// Toggles only the game object of the input block.
        /// </summary>
        public void ShowTickenNameInput(bool isInputActiveMode)
        {
            _inputNameObject.SetActive(isInputActiveMode);
        }

        /// <summary>
        /// Final stage: it stops the arrow loop, shows only the content panel and disables
        /// scrolling. It then moves the scroll child by the stored loader offset over 5 s.
        /// </summary>
        public void FillFlyingToLoaderAnimation(Action onIntroCompleteCallback)
        {
            if (_currentAnimationSequence != null)
            {
                _currentAnimationSequence.Kill(false);
                _currentAnimationSequence = null;
            }
            _currentAnimationSequence = DOTween.Sequence();
            if (_mailContentBumpingTween != null)
            {
                _mailContentBumpingTween.Kill(false);
                _mailContentBumpingTween = null;
            }
            _newMailPanel.gameObject.SetActive(false);
            _allMailsPanel.gameObject.SetActive(false);
            _mailContentPanel.gameObject.SetActive(true);
            MailContentScroll.enabled = false;

            // For example, a child at local (0, 100, 0) with an offset of (0, 600, 0) moves to (0,
            // 700, 0).
            var moveToPivot = _fakeLoaderOffset + MailContentScrollChild.transform.localPosition;


            _currentAnimationSequence.Append(MailContentScrollChild.DOLocalMove(moveToPivot,
                _contentMailScrollToLoaderTime));
            // The completion handler is attached only with a callback. With a null callback the
            // envelope icon pulse is left running.
            if (onIntroCompleteCallback != null)
            {
                _currentAnimationSequence.OnComplete(() =>
                    {
                        if (_bumpingArrowTween != null)
                        { 
                            _bumpingArrowTween.Kill();
                        }

                        onIntroCompleteCallback();
                    });
            }
        }
    }
}
