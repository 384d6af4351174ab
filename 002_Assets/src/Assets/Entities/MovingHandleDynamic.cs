/*
 * Moves a hand sprite, loaded from a named prefab under a parent controller's object, through
 * given local points in an endless loop. Instantiate creates the object, SetSequence then builds
 * the loop, and Destroy stops the loop before removing the object.
 */
using Assets.Arch.Mvc;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Item = Assets.Arch.Mvc.Item;

namespace Assets.Entities
{
	public class MovingHandleDynamic : UserInterfaceController
	{
		#region Private fields
		private Sequence _sequence;
		#endregion

		public MovingHandleDynamic(string prefabHandleName, Controller parent)
			: base(null, parent)
		{
			Prefab = Resources.Load<GameObject>(prefabHandleName);
		}

		public override void InstantiateController()
		{
			base.InstantiateController();

			if (Parent.GameObject != null)
			{
				GameObject = NGUITools.AddChild(Parent.GameObject, Prefab);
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

		public void SetSequence(List<HandleMovingData> positions)
		{
			// Only one sequence is built per instance; later calls are ignored until Destroy
			// clears it, and nothing is built before Instantiate creates the object.
			if (GameObject != null && _sequence == null)
			{
				_sequence = DOTween.Sequence();

				for (int i = 0; i < positions.Count; i++)
				{
					HandleMovingData data = positions[i];
					Vector3 position = data.Point;

					// Each point is a local position reached in its own time; SetEase acts on the
					// sequence that Append returns, so the whole loop runs linearly.
					_sequence.Append(DOTween.To(() => GameObject.transform.localPosition, x => GameObject.transform.localPosition = x, position, data.Time)).SetEase(Ease.Linear);
				}

				_sequence.SetLoops(-1);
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
					// When a DoTweenAlpha child exists, removal waits for its fade-out callback.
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
