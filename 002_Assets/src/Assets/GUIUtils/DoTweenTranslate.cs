/*
 * Slides a transform with DOTween between two anchors, FromTransform and ToTransform, or to any
 * given point. _currentState records where the object last finished moving. It changes only in a
 * completion callback or in SetState, so while a tween runs it still holds the previous state.
 * Forward and Backward jump at once through SetState. MoveForward and MoveBackward animate and
 * play a sound, while MoveTo only animates and marks the state Special.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Entities;

/// <summary>
/// Плавно перемещает объект в заданное положение, двигаясь в сторону.
/// </summary>
namespace Assets.GUIUtils {
    [AddComponentMenu("DoTween/Translate")]
    public class DoTweenTranslate : MonoBehaviour
    {
		public enum State
		{
			MovedForward,
			MovedBackward,
			Special
		}

        public Transform FromTransform;
        public Transform ToTransform;
        public float AnimationTime = 0.4f;

		private State _currentState = State.MovedBackward;

        [ContextMenu("Forward")]
        public void Forward()
        {
            SetState(State.MovedForward);
        }

        /// <summary>
        /// Animates only when the object is not already forward; otherwise it snaps to ToTransform,
        /// runs the callback at once and returns null. With no ToTransform nothing moves and the
        /// callback never runs.
        /// </summary>
        public Tween MoveForward( System.Action callback = null, Ease easing = Ease.OutBack )
        {
            Tweener tweener = null;
            if (ToTransform != null)
            {
				if( _currentState != State.MovedForward )
				{
					tweener = transform.DOMove(ToTransform.position, AnimationTime).SetEase(easing);
    		        MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound(string.Empty);
        		}
				else
				{
					transform.position = ToTransform.position;
				}

				var onCompleteCallback = CreateOnCompleteCallback(State.MovedForward, callback);
				if( tweener != null )
					tweener.OnComplete(onCompleteCallback);
				else
					onCompleteCallback();
            }

			return tweener;
        }

        [ContextMenu("Backgward")]
        public void Backward()
        {
            SetState(State.MovedBackward);
        }

        public Tween MoveBackward( System.Action callback = null, Ease easing = Ease.InBack )
        {
            Tweener tweener = null;
            if (FromTransform != null)
            {
				// Also restarts when any tween is running on this transform, so a backward call
				// interrupts a forward slide still in flight; DOKill stops that tween first.
				if( _currentState != State.MovedBackward || DOTween.IsTweening(transform) )
				{
					transform.DOKill();
					tweener = transform.DOMove(FromTransform.position, AnimationTime).SetEase(easing);
    		        MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound(string.Empty);
    		    }
				else
				{
					transform.position = FromTransform.position;
				}

				var onCompleteCallback = CreateOnCompleteCallback(State.MovedBackward, callback);
				if( tweener != null )
					tweener.OnComplete(onCompleteCallback);
				else
					onCompleteCallback();
            }

			return tweener;
        }

		public void MoveTo( Vector3 point, System.Action callback = null)
		{
			var tweener = transform.DOMove( point, AnimationTime );
			var onCompleteCallback = CreateOnCompleteCallback(State.Special, callback);
			if( tweener != null )
				tweener.OnComplete(onCompleteCallback);
			else
				onCompleteCallback();
		}

		/// <summary>
		/// Sets the position without animation. The forward and backward states need ToTransform or
		/// FromTransform assigned, while Special only records the state.
		/// </summary>
		public void SetState( State stateToSet )
		{
			switch( stateToSet )
			{
			case State.MovedForward:
				transform.position = ToTransform.position;
				break;

			case State.MovedBackward:
				transform.position = FromTransform.position;
				break;

			default:
				break;
			}

			_currentState = stateToSet;
		}

		/// <summary>
		/// The closure captures stateToSet, so the state is committed only when the move completes.
		/// </summary>
		private TweenCallback CreateOnCompleteCallback( State stateToSet, System.Action externalCallback )
		{
			return () => 			
			{
				_currentState = stateToSet;
				if( externalCallback != null )
					externalCallback();
			};
		}
    }
}
