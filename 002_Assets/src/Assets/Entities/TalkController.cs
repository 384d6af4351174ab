/*
 * Shows a character conversation one phrase at a time: a localized line, character portraits
 * rendered to textures, and a done/total counter. CreateDialog reuses an open talk dialog by
 * clearing it and swapping in the new phrases, then stores the format arguments and the phrase
 * count. Instantiate splits off the first phrase, links the buttons and fills that phrase. Next,
 * skip and background taps consume _nextItems. When the queue is empty the dialog either closes
 * or, if SetGoal set a goal, moves the camera to the goal object and then points an arrow at the
 * goal button or runs the goal directly.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

using Assets.Arch.Mvc;
using Assets.Arch.Events;
using Assets.Common;
using Assets.GUIUtils;
using Assets.Trials;
using Assets.NGUIUtils;

using Vector3 = UnityEngine.Vector3;


namespace Assets.Entities
{
    public class TalkController : DialogController
    {
        /// <summary>
        /// Sets how the final phrase of a talk with a goal is handled. DefaultArrow shows the goal
        /// button with a bouncing arrow. None runs the goal as soon as the camera arrives, without
        /// showing the button.
        /// </summary>
        public enum TalkControllerGoalHandleType
        {
            DefaultArrow,
            None
        }

        /// <summary>
        /// Raised at the start of every NextTalk with the number of queued phrases (0 if there is
        /// no queue) and the initial total, before the next phrase is taken.
        /// </summary>
        public event Action<int, int> Switched;

        private TalkDialogView _view;
        private List<CharacterBaseController> _characterControllers;

        /// <summary>
        /// Phrases still to show; the phrase on screen has already been removed.
        /// </summary>
        private List<TalkItem> _nextItems;
        /// <summary>
        /// Total phrase count at creation, used for the counter and for Switched.
        /// </summary>
        private int _initalCountOfDialogs;

        private TalkControllerGoalHandleType _dialogType;
        private GameObject _objectMoveToAchieveGoal;
        /// <summary>
        /// A negative value makes FillDialog choose the camera travel time itself.
        /// </summary>
        private float _timeMovingToGoalObject = -1;
        /// <summary>
        /// Camera zoom for the goal move, and also the numerator of the UI offset scale factor.
        /// </summary>
        private float _goalObjectZoom = 8;
        private Vector3 _deltaGoalObject;
        private UserInterfaceController _goalHandle;
        private UIButton _backgroundButton;
        private UIWidget _widget;
        private string[] _localizedStringsToFillFormatter;

        /// <summary>
        /// Portrait tints: index 0 for the speaker, 1 for idle characters in the left half of the
        /// slots, 2 for idle characters in the right half.
        /// </summary>
        private Color[] _characterColors = new Color[]
        {
            new Color(1f, 1f, 1f),
            new Color(0.69f, 0.69f, 0.69f),
            new Color(0.333f, 0.333f, 0.333f),
        };
        /// <summary>
        /// Portrait scales: full size for the speaker, 85 percent for everyone else.
        /// </summary>
        private Vector3[] _characterScales = new Vector3[]
        {
            new Vector3(1f, 1f, 1f),
            new Vector3(0.85f, 0.85f, 0.85f),
        };

        private TalkController(TalkDialogItem items)
            : base(items, Toolbox.Instance.UserInterfacesManagerController)
        {
            Prefab = Resources.Load<GameObject>("CharacterTalkDialog");
            _characterControllers = new List<CharacterBaseController>();
			_openInterfaceSoundName = string.Empty;
			_closeInterfaceSoundName = string.Empty;
        }

        public static TalkController CreateDialog(TalkDialogItem items, params string[] localizedStringsToFillFormatter)
        {
            TalkController ret;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(TalkController)))
            {
                ret = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(TalkController)) as TalkController;
                // Clearing drops the previous goal and the queued phrases, so any goal must be set
                // again after this call.
                ret.ClearDialog();
                (ret.Item as TalkDialogItem).Phrases = items.Phrases;
            }
            else
            {
                ret = new TalkController(items);
            }

            if(ret != null)
            {
                ret._localizedStringsToFillFormatter = localizedStringsToFillFormatter;
                // Read after the phrase swap, so the counter total matches the new list.
                ret._initalCountOfDialogs = (ret.Item as TalkDialogItem).Phrases.Count;
            }
            else
            {
                SystemInformationController.Debug("Talk dialog lost!");
            }

            return ret;
        }

        public override bool Instantiate()
        {
            var res = base.Instantiate();
            if (res)
            {
                // Needs at least one phrase. With 3 phrases, phrase 0 is shown and _nextItems
                // holds phrases 1 and 2.
                _nextItems = (Item as TalkDialogItem).Phrases.GetRange(1, (Item as TalkDialogItem).Phrases.Count - 1);
                // Must run before FillDialog, because LinkEvents fetches _view, which FillDialog
                // uses.
                LinkEvents();
                FillDialog((Item as TalkDialogItem).Phrases[0]);
                for (var i = 0; i < _view.TranslateComponents.Length; ++i)
                {
                    _view.TranslateComponents[i].MoveForward();
                }
                // During tutorial stages the dialog keeps its normal sorting, and Hide likewise
                // skips RestoreSorting.
                if(!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    Toolbox.Instance.UserInterfacesManager.PlaceUIAboveDialogs(this);
                }
            }
            return res;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            _view = GameObject.GetComponent<TalkDialogView>();

            var talkDialogItem = Item as TalkDialogItem;

            // The UIButton added to the background lets a tap anywhere on it advance the talk.
            _backgroundButton = _background.AddComponent<UIButton>();
            _backgroundButton.onClick.Add(new EventDelegate(NextTalk));

            if (talkDialogItem.HasGoal)
            {
                // The goal button gets a handler only if the item already has a goal when events
                // are linked.
                _view.GoalButton.onClick.Add(new EventDelegate(talkDialogItem.ExecuteGoal));
            }
            _view.NextButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioController.Sounds.Click.ToString());
                NextTalk();
            }));
            _view.SkipButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioController.Sounds.Click.ToString());
                SkipTalk();
            }));
        }

        public override void UnLinkEvents()
        {
            // Fetches the view again, so unlinking works even when _view was never set.
            _view = GameObject.GetComponent<TalkDialogView>();
            _view.GoalButton.onClick.Clear();
            _view.NextButton.onClick.Clear();
            _view.SkipButton.onClick.Clear();

            base.UnLinkEvents();
        }

        public void SetGoal(Action goal, GameObject goalObject, Vector3 delta = default(Vector3),
            TalkControllerGoalHandleType dialogType = TalkControllerGoalHandleType.DefaultArrow,
            float timeToMove = -1, float zoom = 8)
        {
            var talkDialogItem = Item as TalkDialogItem;

            if (goal != null)
            {
                // The wrapped goal closes the dialog first unless the handle type is None, then
                // runs the goal and clears the goal button's handlers.
                talkDialogItem.SetGoal(() =>
                {
                    if (dialogType != TalkControllerGoalHandleType.None)
                    {
                        Close();
                    }
                    goal();
                    _view.GoalButton.onClick.Clear();
                });
            }

            // A null goal object keeps any earlier goal object and offset.
            if (goalObject != null)
            {
                _objectMoveToAchieveGoal = goalObject;
                _deltaGoalObject = delta;
            }

            // Any negative time is normalized to -1, which means automatic timing.
            _timeMovingToGoalObject = timeToMove >= 0 ? timeToMove : -1;
            _goalObjectZoom = zoom;
            _dialogType = dialogType;
        }

        public bool HasGoal
        {
            get
            {
                var talkDialogItem = Item as TalkDialogItem;
                return talkDialogItem.HasGoal;
            }
        }

        public override void Show()
        {

            // Reactivates the background and the dialog, then restarts the fade from its start
            // state.
            if(_background != null)
            {
                _background.SetActive(true);
            }
            GameObject.SetActive(true);
            if(_dialogTweenAlpha != null)
            {
                _dialogTweenAlpha.SetToState(false);
                _dialogTweenAlpha.FadeIn();
            }
        }

        private void FillDialog(TalkItem data)
        {
            var talkDialogItem = Item as TalkDialogItem;

            // True only while the final phrase of a talk with a goal is shown; _nextItems is empty
            // then because the shown phrase was removed.
            var isLastDialogWithGoal = (_nextItems == null || _nextItems.Count == 0) && talkDialogItem.HasGoal;

            var srcString = Localization.Get(data.Phrase);
            srcString = srcString.FormatSpecialArgs();
            // The localized text is formatted with the arguments given to CreateDialog, so {0}
            // takes the first of them.
            var ret = string.Format(srcString, _localizedStringsToFillFormatter);
            _view.Phrase.text = ret;
            
            // The goal button starts hidden on every phrase; SetGoalHandleTypeAndBehaviour shows
            // it after the camera move ends.
            _view.GoalButton.gameObject.SetActive(false);
            if (isLastDialogWithGoal)
            {
                if (_background != null)
                {
                    _widget = _background.AddComponent<UIWidget>();
                    // Adds a widget at depth -100 to the background; ClearDialog destroys it.
                    _widget.depth = -100;
                }
                if (_objectMoveToAchieveGoal != null)
                {
                    var mainCamera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
                    var uiCamera = Toolbox.Instance.UserInterfacesManagerController.UICamera;
                    var uiRoot = Toolbox.Instance.UIRoot;

                    //Zoom
                    var cameraZoom = _goalObjectZoom / uiCamera.orthographicSize; //calculate in camera size

                    //Relocation
                    var clickPanelPosition = _view.GoalButton.transform.position;
                    // Offset from the goal button to the UI root, flattened to z 0 and scaled by
                    // the goal zoom divided by the UI camera size, then shifted by
                    // _deltaGoalObject. Example: zoom 8, UI camera size 4 and a button 0.5 right
                    // of the root give an x offset of -1.
                    var offset = uiRoot.transform.position - clickPanelPosition;
                    offset.z = 0;
                    offset *= cameraZoom;

                    offset += _deltaGoalObject;

                    // When the travel time exceeds 1, the first move uses automatic timing and a
                    // second move to the same object and offset follows before the goal handling
                    // runs. Otherwise a single 0.75 second move is made. An explicit timeToMove
                    // overrides the first move's time.
                    var objectFarerThanScreen = CameraUtils.TimeForMovingToObject(_objectMoveToAchieveGoal) > 1;
                    var timing = objectFarerThanScreen ? -1 : 0.75f;
                    CameraUtils.MoveToObject(
                        _objectMoveToAchieveGoal,
                        offset,
                        () =>
                        {
                            Action goalBehaviour = () => 
                            {
                                SetGoalHandleTypeAndBehaviour(isLastDialogWithGoal, clickPanelPosition);
                            };

                            if (objectFarerThanScreen)
                            {
                                CameraUtils.MoveToObject(
                                    _objectMoveToAchieveGoal, offset,
                                    goalBehaviour,
                                    null, -1, _goalObjectZoom);
                            }
                            else
                            {
                                goalBehaviour();
                            }
                        },
                        null,
                        (_timeMovingToGoalObject >= 0) ? _timeMovingToGoalObject : timing,
                        _goalObjectZoom);
                }
            }

            // - create Characters

            //clear previous characters with event
            if (_characterControllers.Count > 0) {
                // Destroys the previous phrase's portrait controllers in reverse order, then
                // resets the list.
                for(var i = _characterControllers.Count-1;i>=0;i--) 
                {
                    if (_characterControllers[i] != null) {
                        _characterControllers[i].Destroy();
                    }
                }
                _characterControllers.Clear ();
            }
            
            // Each id maps to the view slot with the same index. A negative id is an empty seat
            // and is stored as null so the indexes stay aligned.
            for (var i = 0; i < data.IdCharacters.Count; ++i)
            {
                if(data.IdCharacters[i] >= 0)
                {
                    var characterItem = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(data.IdCharacters[i]);
                    // The portrait is a character controller with the heads pivot, rendered to a
                    // texture for its slot.
                    var controller = characterItem.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Heads, false);
                    controller.Instantiate();
                    _characterControllers.Add(controller);
                    
                    // Only the active index plays the phrase's emotion and sets the name label;
                    // the other characters play the stand animation.
                    if (data.IndexActiveCharacter == i)
                    {
                        controller.PlayAnimation(CharacterType.AnimationEmotions[data.Emotion]);
                        _view.CharacterNameLabel.SetKey(characterItem.CharacterType.Name);
                    }
                    else
                    {
                        controller.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Stand]);
                    }

                    if (_view.CharactersView.Length > 0)
                    {
                        _view.CharactersView[i].gameObject.SetActive(true);
                        _view.CharactersView[i].mainTexture = _characterControllers[i].AsTexture();

                        if (data.IndexActiveCharacter == i)
                        {
                            _view.CharactersView[i].color = _characterColors[0];
                            _view.CharactersView[i].transform.localScale = _characterScales[0];
                        }
                        else
                        {
                            _view.CharactersView[i].transform.localScale = _characterScales[1];
                            // The idle tint depends on the slot's side: with 4 slots, slots 0 and
                            // 1 get the lighter grey and slots 2 and 3 the darker grey.
                            if (i < _view.CharactersView.Length / 2)
                            {
                                _view.CharactersView[i].color = _characterColors[1];
                            }
                            else
                            {
                                _view.CharactersView[i].color = _characterColors[2];
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("CharactersView array is empty");
                    }

                }
                else
                {
                    _characterControllers.Add(null);
                    if (_view.CharactersView.Length > 0)
                    {
                        _view.CharactersView[i].gameObject.SetActive(false);
                    }
                }
            }

            // False only on the final phrase of a talk with a goal. On that phrase NextTalk does
            // nothing, so the talk waits for the goal.
            var nextButtonIsActive = !talkDialogItem.HasGoal || (talkDialogItem.HasGoal && _nextItems.Count > 0);
            _view.SkipButton.gameObject.SetActive(nextButtonIsActive);
            _view.NextButton.gameObject.SetActive(nextButtonIsActive);

            // Shows shown phrases over the total: with 5 phrases and 3 still queued it reads 2/5.
            var formatCounter = _initalCountOfDialogs - _nextItems.Count + "/" + _initalCountOfDialogs;
            _view.DialogsCounter.text = formatCounter;
        }

        private void NextTalk()
        {
            var talkDialogItem = Item as TalkDialogItem;

            if (Switched != null)
            {
                // Switched receives the count from before this step removes a phrase.
                Switched(_nextItems == null ? 0 : _nextItems.Count, _initalCountOfDialogs);
            }
            if (_nextItems != null)
            {
                // On the last phrase, a talk without a goal closes, and a talk with a goal stays
                // open.
                if (_nextItems.Count == 0)
                {
                    if (!talkDialogItem.HasGoal)
                    {
                        Close();
                    }
                }
                else
                {
                    var e = _nextItems[0];
                    _nextItems.RemoveAt(0);
                    FillDialog(e);
                    Toolbox.Instance.MusicManager.AudioController.PlaySound(_openInterfaceSoundName);
                }
            }
            else if (!talkDialogItem.HasGoal)
            {
                Close();
            }
        }

        private void SkipTalk()
        {
            var talkDialogItem = Item as TalkDialogItem;
            // With a goal, one phrase stays queued so the next NextTalk shows the final goal
            // phrase (4 queued leaves 1). Without a goal the queue is emptied and NextTalk closes
            // the dialog.
            while (_nextItems.Count > (talkDialogItem.HasGoal ? 1 : 0))
            {
                _nextItems.RemoveAt(0);
            }
            NextTalk();
        }

        private void SetGoalHandleTypeAndBehaviour(bool isLastDialogWithGoal, Vector3 clickPanelPosition)
        {
            var talkDialogItem = Item as TalkDialogItem;
            // The button is visible only for the arrow handle type, on the goal phrase.
            _view.GoalButton.gameObject.SetActive(isLastDialogWithGoal && _dialogType == TalkControllerGoalHandleType.DefaultArrow);
            
            // Destroys any earlier arrow so that only one handle exists.
            DestroyHandle();

            switch (_dialogType)
            {
                case TalkControllerGoalHandleType.DefaultArrow:
                    var start = _view.GoalButton.transform.localPosition;
                    var movingTime = 0.5f;

                    // The arrow is placed at the goal button's world position, then moves 15 units
                    // up and back in half-second legs, relative to the button's local position.
                    _goalHandle = new MovingHandleDynamic("HandleArrow", this);
                    _goalHandle.Instantiate();
                    (_goalHandle as MovingHandleDynamic).SetPosition(clickPanelPosition);
                    (_goalHandle as MovingHandleDynamic).SetSequence(new List<HandleMovingData>
                  {
                    new HandleMovingData
                    {
                      Point = start + new Vector3(0, 15),
                      Time = movingTime
                    }, new HandleMovingData
                    {
                      Point = start,
                      Time = movingTime
                    }
                  });
                    break;
                case TalkControllerGoalHandleType.None:
                    // With None the goal runs as soon as the camera arrives, and the wrapped goal
                    // does not close the dialog for this type.
                    if (talkDialogItem.HasGoal)
                    {
                        talkDialogItem.ExecuteGoal();
                    }
                    break;
            }
        }

        public override void Hide(Item item = null)
        {
            var talkDialogItem = Item as TalkDialogItem;
            // The background's tap handlers are cleared only when there is no goal.
            if(!talkDialogItem.HasGoal)
            {
                _background.GetComponent<UIButton>().onClick.Clear();
            }

            //clear previous characters with event
            if(_characterControllers != null)
            {
                // The portrait controllers are destroyed here; FillDialog or ClearDialog empties
                // the list itself.
                for(var i = _characterControllers.Count-1;i>=0;i--) 
                {
                    if (_characterControllers[i] != null) {
                        _characterControllers[i].Destroy();
                    }
                }
            }
            

            //remove handle while talk was closed in the middle before desired goal achieved
            DestroyHandle();

            if(!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                RestoreSorting();
            }

            // Reverses the MoveForward calls made in Instantiate.
            for (var i = 0; i < _view.TranslateComponents.Length; ++i)
            {
                _view.TranslateComponents[i].MoveBackward();
            }


            base.Hide(item);
        }

        private void DestroyHandle()
        {
            if(_goalHandle != null)
            {
                _goalHandle.Destroy();
            }
        }

        protected override void ClearDialog()
        {
            var talkDialogItem = Item as TalkDialogItem;
            // Resets the goal, the queue, the goal-object target and the timing so a reused dialog
            // starts fresh. CreateDialog then sets the counter total again.
            talkDialogItem.ClearGoal();
            _nextItems.Clear();
            _objectMoveToAchieveGoal = null;
            _timeMovingToGoalObject = -1;
            var localize = _view.Phrase.GetComponent <UILocalize>();
            if (_view.CharactersView.Length > 0)
            {
                for(var j = 0; j< _view.CharactersView.Length; ++j)
                {
                    _view.CharactersView[j].gameObject.SetActive(false);
                    _view.CharactersView[j].mainTexture = null;
                }
            }
            else
            {
                Debug.Log("CharactersView array is empty");
            }
            if (_characterControllers.Count > 0)
            {
                for (var i = _characterControllers.Count - 1; i >= 0; i--)
                {
                    if (_characterControllers[i] != null)
                    {
                        _characterControllers[i].Destroy();
                    }
                }
                _characterControllers.Clear();
            }
            // Removes the background button and widget added by LinkEvents and FillDialog, so
            // linking again does not stack components.
            NGUITools.Destroy(_backgroundButton);
            NGUITools.Destroy(_widget);
            
            base.ClearDialog();
        }
    }
}
