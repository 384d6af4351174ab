/*
 * Drives the wheel-of-fortune building on the scene: a pedestal and a balloon that carries the
 * wheel away after use and brings it back when the next free use comes due. SetBaloonState reads
 * the item's remaining time and picks a layout: away and hidden, parked, or in flight. For a
 * flight it places the balloon along its path and starts a tween that calls SetBaloonState again.
 * Taps and the item's ForceOpeningDialog event go to Interact, which opens a dialog or a
 * first-visit conversation. LinkEvents fetches the view before the first SetBaloonState, and
 * UnLinkEvents cancels timers and the tween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class WheelOfFortuneSceneController : PlaceableController, Assets.Arch.Interop.IAnimation
{
  /// <summary>
  /// Logical states that ChangeAnimation maps to pedestal and balloon animator clips.
  /// </summary>
  public enum AnimationState
  {
    Idle,
    Fly,
    Bump
  }

  private const string AnimationNameFly = "fly";

  private const string AnimationNameIdle = "idle";

  private const string AnimationNameBump = "bump";

  private const string AnimationNameAvaliableIdle = "avaliableIdle";

  private const string AnimationNameAvaliableBump = "bumpAvaliable";

  /// <summary>
  /// Flight timing in seconds: 2 for vertical take-off or landing plus 58 for horizontal travel,
  /// adding up to FullTimeToFly; the 7-second value matches the literal used to schedule the camera
  /// follow.
  /// </summary>
  public const float _timeToTakeOff = 2f;

  public const float _timeToFly = 58f;

  public const float _timeToFollowReturningWheel = 7f;

  /// <summary>
  /// Assigned in LinkEvents; the animation methods check it for null.
  /// </summary>
  WheelOfFortuneView _view;

  /// <summary>
  /// Wakes SetBaloonState when the away wheel should start its return flight.
  /// </summary>
  TimerListener _wheelStartsComingBack;

  /// <summary>
  /// Scheduled camera follow of the returning balloon; FollowBalooon sets it back to null when it
  /// fires.
  /// </summary>
  TimerListener _followBaloonTimer;

  /// <summary>
  /// Animator state hashes from the last ChangeAnimation, replayed by PlayActiveAnimation.
  /// </summary>
  private int _activeBaloonAnimationHash;

  private int _activePedestalAnimationHash;

  /// <summary>
  /// Current flight tween; it is killed and replaced whenever a new flight phase starts.
  /// </summary>
  private Sequence _flyingSequence;

  private float FullTimeToFly {
    get {
      return 60f;
    }
  }

  /// <summary>
  /// True while the wheel is away and out of sight: the type is unavailable, or the remaining time
  /// T meets 60 &lt; T &lt;= U - 60, with U being TimeWhenWheelUnawaliable. Example with U = 600: T
  /// = 300 is out of range, while T = 570 (leaving) and T = 30 (returning) are not.
  /// </summary>
  private bool IsWheelOutOfRange {
    get {
      WheelOfFortuneItem WheelOfFortuneItem = Item as WheelOfFortuneItem;
      return (!WheelOfFortuneItem.Type.IsAvailable || (WheelOfFortuneItem.TimeBeforeNextFreeUsage <= WheelOfFortuneItem.Type.TimeWhenWheelUnawaliable - FullTimeToFly
        && WheelOfFortuneItem.TimeBeforeNextFreeUsage > FullTimeToFly));
    }
  }

  public WheelOfFortuneSceneController (WheelOfFortuneItem item, Controller parent) : base(item, parent)
  {
    this.Prefab = Resources.Load<GameObject>(item.Type.PrefabForSceneName);
  }

  public override bool Instantiate ()
  {
    // LinkEvents must come before SetBaloonState because it assigns _view, which the state method
    // uses.
    bool result = base.Instantiate();
    if (result) {
      this.InstantiateController();
      this.OccupyPlace();
      this.LinkEvents();
      this.SetBaloonState();
    }
    return result;
  }

  public override void LinkEvents ()
  {
    base.LinkEvents();
    WheelOfFortuneItem WheelOfFortuneItem = this.Item as WheelOfFortuneItem;
    // The view is looked up here because the GameObject exists only after instantiation.
    this._view = this.GameObject.GetComponent<WheelOfFortuneView>();
    if (this._view == null) {
      SystemInformationController.Debug("Wheel of fortune view not found!", false);
    }
    Assets.Arch.Events.InputListener baloonListener = this._view.BaloonListener;
    Assets.Arch.Events.InputListener listener = this._view.PedestalAnimator.GetComponent<Assets.Arch.Events.InputListener>();
    // Taps on the pedestal and on the balloon both go to the same interaction.
    listener.AddListener<PushEvent>(this.Interact);
    baloonListener.AddListener<PushEvent>(this.Interact);
    WheelOfFortuneItem.UpdateSceneController += this.SetBaloonState;
    WheelOfFortuneItem.ForceOpeningDialog += this.Interact;
    // Rewarded-ad start and end events are forwarded straight to the item's handlers.
    Toolbox.Instance.ADsManager.OnRewardedVideoAdStartedEvent += WheelOfFortuneItem.AdsWatchStarted;
    Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent += WheelOfFortuneItem.AdsWatchedEnded;
  }

  /// <summary>
  /// Places the balloon for the remaining time T (TimeBeforeNextFreeUsage) against U
  /// (TimeWhenWheelUnawaliable); timers and tween completions call it again to move through the
  /// phases.
  /// </summary>
  private void SetBaloonState ()
  {
    WheelOfFortuneItem item = this.Item as WheelOfFortuneItem;
    Vector3 localPosition = Vector3.zero;
    // Away: the balloon and the wheel are hidden and the position is the far flight offset. For an
    // available type a timer fires at T - 60, when the 60-second return begins, after any earlier
    // one is dropped; for example, T = 300 schedules a call in 240 seconds.
    if (this.IsWheelOutOfRange) {
      this._view.BaloonListener.gameObject.SetActive(false);
      this._view.PedestalWheel.gameObject.SetActive(false);
      this.ChangeAnimation(AnimationState.Idle);
      localPosition = this._view.LocalOffsetToFlyTo;
      if (item.Type.IsAvailable) {
        if (this._wheelStartsComingBack != null) {
          MonoSingleton<TimerDispatcher>.Instance.RemoveListener(this._wheelStartsComingBack);
        }
        this._wheelStartsComingBack = MonoSingleton<TimerDispatcher>.Instance.AddListner(
        item.TimeBeforeNextFreeUsage - this.FullTimeToFly, this.SetBaloonState);
      }
    }
    else if (item.TimeBeforeNextFreeUsage <= 0 || item.TimeBeforeNextFreeUsage > item.Type.TimeWhenWheelUnawaliable) {
      // Parked, reached when T <= 0 or T > U: the wheel is shown on the pedestal, the balloon is
      // hidden, and the wheel collider takes taps instead of the bare pedestal collider.
      this._view.BaloonListener.gameObject.SetActive(false);
      this._view.PedestalWheel.gameObject.SetActive(true);
      this._view.PedestalCollider.enabled = false;
      this._view.PedestalWithWheelCollider.enabled = true;
      this.ChangeAnimation(AnimationState.Idle);
      localPosition = Vector3.zero;
    }
    else {
      // In flight: the balloon is visible and taps go through the bare pedestal collider; any
      // earlier tween is killed before the new phase tween is built.
      this._view.BaloonListener.gameObject.SetActive(true);
      this._view.PedestalWheel.gameObject.SetActive(false);
      this._view.PedestalCollider.enabled = true;
      this._view.PedestalWithWheelCollider.enabled = false;
      this.ChangeAnimation(AnimationState.Fly);
      if (this._flyingSequence != null) {
        this._flyingSequence.Kill();
      }
      this._flyingSequence = DOTween.Sequence();
      Vector3 vector = this._view.LocalOffsetBeforeLanding;
      // num counts the seconds since departure, as T falls from U; T > U - 60 marks the first 60
      // seconds after leaving.
      int num = item.Type.TimeWhenWheelUnawaliable - item.TimeBeforeNextFreeUsage;
      if (item.TimeBeforeNextFreeUsage > item.Type.TimeWhenWheelUnawaliable - this.FullTimeToFly) {
        // Take-off: the height is num/2 of the landing offset, and the tween rises for the rest of
        // the 2 seconds; for example, num = 1 gives half height and a 1-second tween.
        if (num < 2f) {
          float num2 = num / 2f;
          localPosition = this._view.LocalOffsetBeforeLanding.MultScalar(new Vector3(1f, num2, 1f));
          this._flyingSequence.Append(
          DOTween.To(() => {
            return this._view.BaloonListener.gameObject.transform.localPosition;
          }, x => {
            this._view.BaloonListener.gameObject.transform.localPosition = x;
          }, vector, 2f * (1f - num2)).SetEase(Ease.Linear).OnComplete(() => {
            this.SetBaloonState();
          }));
        }
        else {
          // Outbound travel: num3 is the share of the 58 seconds already flown, which sets the
          // horizontal position, and the tween covers the rest; for example, num = 31 gives num3 =
          // 0.5, with 29 seconds left.
          float num3 = (num - 2f) / _timeToFly;
          localPosition = this._view.LocalOffsetToFlyTo.MultScalar(new Vector3(num3, 1f, 1f));
          Vector3 localOffsetToFlyTo = this._view.LocalOffsetToFlyTo;
          this._flyingSequence.Append(
          DOTween.To(() => {
            return this._view.BaloonListener.gameObject.transform.localPosition;
          }, x => {
            this._view.BaloonListener.gameObject.transform.localPosition = x;
          }, localOffsetToFlyTo, _timeToFly * (1f - num3)).SetEase(Ease.Linear).OnComplete(() => {
            this.SetBaloonState();
          }));
        }
      }
      else {
        // Return trip with T <= 60. In landing, num4 reduces to T/2, so the height is T/2 of the
        // landing offset and the tween reaches the pedestal in T seconds; for example, T = 1 gives
        // half height and 1 second.
        if (item.TimeBeforeNextFreeUsage <= 2f) {
          float num4 = 1f - (2f - item.TimeBeforeNextFreeUsage) / 2f;
          localPosition = this._view.LocalOffsetBeforeLanding.MultScalar(new Vector3(1f, num4, 1f));
          this._flyingSequence.Append(
          DOTween.To(() => {
            return this._view.BaloonListener.gameObject.transform.localPosition;
          }, x => {
            this._view.BaloonListener.gameObject.transform.localPosition = x;
          }, Vector3.zero, 2f * num4).SetEase(Ease.Linear).OnComplete(() => {
            this.SetBaloonState();
          }));
        }
        else {
          // Inbound travel: num5 = (T - 2)/58 is the share of the horizontal path still ahead, and
          // the tween reaches the landing offset in T - 2 seconds; for example, T = 31 gives 0.5
          // and 29 seconds.
          float num5 = 1f - (this.FullTimeToFly - item.TimeBeforeNextFreeUsage) / _timeToFly;
          localPosition = this._view.LocalOffsetToFlyTo.MultScalar(new Vector3(num5, 1f, 1f));
          Vector3 localOffsetToFlyTo2 = this._view.LocalOffsetToFlyTo;
          this._flyingSequence.Append(
          DOTween.To(() => {
            return this._view.BaloonListener.gameObject.transform.localPosition;
          }, x => {
            this._view.BaloonListener.gameObject.transform.localPosition = x;
          }, vector, _timeToFly * num5).SetEase(Ease.Linear).OnComplete(() => {
            this.SetBaloonState();
          }));
        }
        // Outside a tutorial stage and with no dialog open, the camera follows the returning
        // balloon for its last 7 seconds. Earlier than that, the follow is scheduled for T - 7,
        // and the null check stops repeat calls from adding more timers.
        if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && !Toolbox.Instance.UserInterfacesManager.IsAnyDialogOpened) {
          if (item.TimeBeforeNextFreeUsage <= 7f) {
            this.FollowBalooon();
          }
          else
            if (this._followBaloonTimer == null) {
            this._followBaloonTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(item.TimeBeforeNextFreeUsage - 7f, this.FollowBalooon);
          }
        }
      }
    }
    // Set after the branches, so the balloon jumps to the point worked out for this phase and the
    // tween, which reads the position through its getter, carries on from there.
    this._view.BaloonListener.gameObject.transform.localPosition = localPosition;
  }

  private void FollowBalooon ()
  {
    // Clearing the handle lets a later SetBaloonState schedule again; the camera moves to the
    // building, then follows the balloon, given the remaining time T.
    this._followBaloonTimer = null;
    WheelOfFortuneItem item = this.Item as WheelOfFortuneItem;
    Assets.Common.CameraUtils.MoveToObject(this.GameObject, Vector3.zero, () => {
      Assets.Common.CameraUtils.FollowObject(this._view.BaloonAnimator.gameObject, Vector3.zero, item.TimeBeforeNextFreeUsage, 0.2f);
    }, null, 1f, -1f);
  }

  /// <summary>
  /// Parameterless overload used by the item's ForceOpeningDialog event.
  /// </summary>
  private void Interact ()
  {
    this.Interact(null);
  }

  public override void Interact (InputEvent obj)
  {
    // The bump animation always plays, but friend mode stops there. An available wheel opens the
    // first-visit conversation while FirstTimeVisitedFortuneWheel is unset, or the wheel dialog
    // once it is set, and plays the dock sound; an unavailable wheel opens the wait dialog.
    base.Interact(obj);
    WheelOfFortuneItem item = this.Item as WheelOfFortuneItem;
    this.ChangeAnimation(AnimationState.Bump);
    if (!Toolbox.Instance.isFriendModeActive) {
      if (item.IsWheelAwaliable) {
        if (!Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedFortuneWheel) {
          this.FirstVisitActions();
        }
        else {
          WheelOfFortuneDialogController dialog = WheelOfFortuneDialogController.CreateDialog(item);
          dialog.Instantiate();
        }
        Toolbox.Instance.MusicManager.AudioController.PlaySound("Air_balloon_dock_bump");
      }
      else {
        WheelOfFortuneWaitDialogController waitDialog = WheelOfFortuneWaitDialogController.CreateDialog(item);
        waitDialog.Instantiate();
      }
    }
  }

  private void FirstVisitActions ()
  {
    // Once the camera reaches the building, a three-line conversation alternates the active
    // speaker between the two listed characters (index 0, 1, 0); its goal arrow points at the
    // pivot object, and the goal callback opens the wheel dialog.
    Assets.Common.CameraUtils.MoveToObject(this.GameObject, Vector3.zero, () => {
      List<TalkItem> items = new List<TalkItem>
      {
        new TalkItem(new TalkItem_Proto
        {
          IdCharacters = new List<int>
          {
            7,
            5
          }, 
          Phrase = "Text_fortune_wheel_first_visit_1", 
          Emotion = CharacterEmotion.Stand, 
          IndexActiveCharacter = 0
        }),
        new TalkItem(new TalkItem_Proto
        {
          IdCharacters = new List<int>
          {
            7,
            5
          }, 
          Phrase = "Text_fortune_wheel_first_visit_2", 
          Emotion = CharacterEmotion.Stand, 
          IndexActiveCharacter = 1
        }),
        new TalkItem(new TalkItem_Proto
        {
          IdCharacters = new List<int>
          {
            7,
            5
          }, 
          Phrase = "Text_fortune_wheel_first_visit_3", 
          Emotion = CharacterEmotion.Stand, 
          IndexActiveCharacter = 0
        })
      };
      GameObject pivotPoint = this.GameObject.GetComponent<WindowToControllerPivotPoint>().PivotPoint.gameObject;
      WheelOfFortuneItem item = this.Item as WheelOfFortuneItem;
      TalkController talkController = TalkController.CreateDialog(new TalkDialogItem(items));
      talkController.SetGoal(() => {
        WheelOfFortuneDialogController dialog = WheelOfFortuneDialogController.CreateDialog(item);
        dialog.Instantiate();
      }, pivotPoint, Vector3.zero, TalkController.TalkControllerGoalHandleType.DefaultArrow, -1f, 8f);
      talkController.Instantiate();
    }, null, -1f, -1f);
  }

  /// <summary>
  /// Picks clip names for each state; the pedestal uses the available variants while the wheel can
  /// be used, and Fly keeps the pedestal idle. The hashes are stored before playing so
  /// PlayActiveAnimation can replay them.
  /// </summary>
  public void ChangeAnimation (AnimationState state)
  {
    WheelOfFortuneItem item = this.Item as WheelOfFortuneItem;
    string pedestalAnimationName = null;
    string baloonaAnimationName = null;
    switch (state) {
      case AnimationState.Idle:
        if (item.IsWheelAwaliable) {
          pedestalAnimationName = "avaliableIdle";
        }
        else {
          pedestalAnimationName = "idle";
        }
        baloonaAnimationName = "idle";
        break;
      case AnimationState.Bump:
        if (item.IsWheelAwaliable) {
          pedestalAnimationName = "bumpAvaliable";
        }
        else {
          pedestalAnimationName = "bump";
        }
        baloonaAnimationName = "bump";
        break;
      case AnimationState.Fly:
        pedestalAnimationName = "idle";
        baloonaAnimationName = "fly";
        break;
    }
    // Only a state outside the three cases leaves the names null and reaches the log.
    if (!string.IsNullOrEmpty(pedestalAnimationName) && !string.IsNullOrEmpty(baloonaAnimationName)) {
      this._activePedestalAnimationHash = Animator.StringToHash(pedestalAnimationName);
      this._activeBaloonAnimationHash = Animator.StringToHash(baloonaAnimationName);
      this.PlayActiveAnimation();
    }
    else {
      SystemInformationController.Debug(string.Concat(new object[]
      {
        "State ",
        state,
        " can not be played!"
      }), false);
    }
  }

  public void SwitchAnimation (string animationName)
  {
  }

  public void PlayActiveAnimation ()
  {
    if (this._view != null) {
      this._view.BaloonAnimator.Play(this._activeBaloonAnimationHash);
      this._view.PedestalAnimator.Play(this._activePedestalAnimationHash);
    }
  }

  public void StopActiveAnimation ()
  {
    if (this._view != null) {
      // Plays idle on both animators without changing the stored hashes, so PlayActiveAnimation
      // can bring back the earlier state.
      this._view.BaloonAnimator.Play("idle");
      this._view.PedestalAnimator.Play("idle");
    }
  }

  public override void UnLinkEvents ()
  {
    base.UnLinkEvents();
    WheelOfFortuneItem WheelOfFortuneItem = this.Item as WheelOfFortuneItem;
    // Cancels the return timer, the pending camera follow and the flight tween, so none of them
    // calls back into a torn-down controller, then undoes each subscription made in LinkEvents.
    if (this._wheelStartsComingBack != null) {
      MonoSingleton<TimerDispatcher>.Instance.RemoveListener(this._wheelStartsComingBack);
    }
    if (this._followBaloonTimer != null) {
      MonoSingleton<TimerDispatcher>.Instance.RemoveListener(this._followBaloonTimer);
    }
    if (this._flyingSequence != null) {
      this._flyingSequence.Kill();
      this._flyingSequence = null;
    }
    WheelOfFortuneItem.UpdateSceneController -= this.SetBaloonState;
    WheelOfFortuneItem.ForceOpeningDialog -= this.Interact;
    Toolbox.Instance.ADsManager.OnRewardedVideoAdStartedEvent -= WheelOfFortuneItem.AdsWatchStarted;
    Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent -= WheelOfFortuneItem.AdsWatchedEnded;
  }
}
