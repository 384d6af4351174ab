/*
 * Plays a looping tap hint: a hand sprite slides onto a point, presses while a touch ring grows,
 * releases, vanishes and repeats. The constructor stores the timing, orientation and offset scale.
 * Instantiate builds the object under the user interface manager's object and starts the loop at
 * once. Destroy kills the loop and removes the object, after a fade when possible.
 */
using Assets.Arch.Mvc;
using DG.Tweening;
using UnityEngine;
using Item = Assets.Arch.Mvc.Item;

namespace Assets.Entities
{
    public class TouchingHandleStatic : UserInterfaceController
    {
        /// <summary>
        /// Chooses which axes of the prefab's hand offset are mirrored; RightBottom keeps the
        /// offset as placed in the prefab.
        /// </summary>
        public enum HandOrientation
        {
            RightBottom = 0,
            LeftBottom = 1,
            LeftTop = 2,
            RightTop = 3
        }
        #region Private fields
		private Sequence _sequence;
        private HandOrientation _orientation;
        private float _scaleHandMoving;
        private float _minimalTime = 0.2f;
        #endregion

        public TouchingHandleStatic(float minimalTime = 0.2f, HandOrientation orientation = HandOrientation.RightBottom, float scaleHandMoving = 1f)
			: base(null, Toolbox.Instance.UserInterfacesManagerController)
		{
            Prefab = Resources.Load<GameObject>("HandleTouchingHand");
            _minimalTime = minimalTime;
            _orientation = orientation;
            _scaleHandMoving = scaleHandMoving;
        }

		public override void InstantiateController()
		{
			base.InstantiateController();

			if (Parent.GameObject != null)
			{
				GameObject = NGUITools.AddChild(Parent.GameObject, Prefab);

                var handleScript = GameObject.GetComponent<HandleTouchView>();

                handleScript.TouchEffect.gameObject.SetActive(false);

                // Offset of the hand from the root in world space. Example: (30, -20, 0) with
                // LeftTop becomes (-30, 20, 0), and a scale of 1.5 then gives (-45, 30, 0).
                var direction = (handleScript.Hand.transform.position - GameObject.transform.position);
                switch (_orientation)
                {
                    case HandOrientation.LeftBottom:
                        direction.x *= -1f;
                        break;
                    case HandOrientation.LeftTop:
                        direction.x *= -1f;
                        direction.y *= -1f;
                        break;
                    case HandOrientation.RightTop:
                        direction.y *= -1f;
                        break;
                }

                direction *= _scaleHandMoving;

                handleScript.Hand.transform.position = (GameObject.transform.position + direction);

                _sequence = DOTween.Sequence();
                // A zero-length tween makes the hand opaque again at the start of each loop, after
                // it was hidden at the end of the previous one.
                _sequence.Append(DOTween.To(() => handleScript.Hand.color, x => handleScript.Hand.color = x, new Color(1f, 1f, 1f, 1f), 0f));
                // The approach lasts 2.5 times the minimal time, 0.5 s by default; on arrival the
                // effect appears in its pressed state.
                _sequence.Append(DOTween.To(() => handleScript.Hand.transform.localPosition, x => handleScript.Hand.transform.localPosition = x, Vector3.zero, 2.5f * _minimalTime)
                    .OnComplete(() =>
                    {
                        handleScript.TouchEffect.gameObject.SetActive(true);
                        handleScript.TouchEffect.spriteName = "TouchPressed";
                    }));
                _sequence.Append(handleScript.Hand.transform.DOScale(0.75f, _minimalTime)
                    .OnComplete(() =>
                    {
                        handleScript.TouchEffect.spriteName = "TouchReleased";
                    }));
                // Join runs the ring growth alongside the hand shrinking, so the press takes one
                // minimal time.
                _sequence.Join(handleScript.TouchEffect.transform.DOScale(2f, _minimalTime));
                // On release the hand returns to full scale, then the effect is hidden and reset
                // so the next press starts from scale one.
                _sequence.Append(handleScript.Hand.transform.DOScale(1f, _minimalTime)
                    .OnComplete(() =>
                    {
                        handleScript.TouchEffect.gameObject.SetActive(false);
                        handleScript.TouchEffect.transform.localScale = Vector3.one;
                    }));

                _sequence.Append(DOTween.To(() => handleScript.Hand.color, x => handleScript.Hand.color = x, new Color(1f, 1f, 1f, 0f), 0f));
                // With the default 0.2 s one cycle lasts 0.5 + 0.2 + 0.2 + 0.75 = 1.65 s.
                _sequence.AppendInterval(0.75f);
                _sequence.SetLoops(-1, LoopType.Restart);
			}
		}

        public override bool Instantiate()
        {
            bool isInstantiated = base.Instantiate();

            if (isInstantiated) InstantiateController();

            return isInstantiated;
        }

        public void SetPosition(Vector3 position)
        {
            if (GameObject != null)
            {
                GameObject.transform.position = position;
            }
        }

        public override void Destroy(Item item = null)
		{
			if (_sequence != null)
			{
				_sequence.Kill();
				_sequence = null;
			}

			if (GameObject != null)
			{
				DoTweenAlpha alpha = GameObject.GetComponentInChildren<DoTweenAlpha>();
				if (alpha != null)
				{
					alpha.FadeOut(() => NGUITools.Destroy(GameObject));
				}
				else
				{
					NGUITools.Destroy(GameObject);
				}
			}

			base.Destroy(item);
		}
	}
}
