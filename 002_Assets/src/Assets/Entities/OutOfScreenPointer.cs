/*
 * Draws an arrow at the screen edge pointing toward a grid position that lies off camera. SetGoal
 * stores the goal in world space, and Create instantiates the arrow prefab under the parent.
 * Update crosses the segment from the camera center to the goal with the four edges of the
 * orthographic view, then hides the arrow or places and rotates it at the crossing.
 */
using System.Collections.Generic;
using Assets.Common;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
	public class OutOfScreenPointer
	{
		private const string _prefabArrowName = "OutOfScreenPointer";

		private GameObject _prefabArrow;

		private GameObject _parent;

		private GameObject _instance;

		private Vector3 _goalPoint;

		private Vector3 _baseOrientation = Vector3.left;

		public OutOfScreenPointer(GameObject parent)
		{
			_prefabArrow = Resources.Load<GameObject>(_prefabArrowName);
			_parent = parent;
		}

		public void SetGoal(Assets.Common.Vector3 goalObjectPosition)
		{
			_goalPoint = (Vector3)GridUtils.CalculatePosition(goalObjectPosition);
		}

		public void Create()
		{
			if (_instance != null)
			{
				Destroy();
			}
			_instance = NGUITools.AddChild(_parent, _prefabArrow);
			_instance.SetActive(false);
			Update();
		}

		public void Destroy()
		{
			if (_instance != null)
			{
				NGUITools.Destroy(_instance);
			}
		}

		public void Update()
		{
			if (!MonoSingleton<Toolbox>.Instance.ContentIsLoaded)
			{
				return;
			}
			Camera camera = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.MainCamera;
			Camera uICamera = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera;
			float halfHeight = camera.orthographicSize;
			// Example: orthographic size 5 on a 1920 by 1080 screen gives a half-width of about
			// 8.89 world units.
			float halfWidth = halfHeight * (float)Screen.width / (float)Screen.height;
			Vector3 position = camera.transform.position;
			position.z = 0f;
			bool intersects = false;
			float x = 0f;
			// Edges run clockwise from the bottom-left corner: left side up, top rightwards, right
			// side down, bottom leftwards.
			List<RealSizeRay> borders = new List<RealSizeRay>
			{
				new RealSizeRay
				{
					Origin = new Vector3(position.x - halfWidth, position.y - halfHeight, 0f),
					Dirrection = new Vector3(0f, halfHeight * 2f, 0f)
				},
				new RealSizeRay
				{
					Origin = new Vector3(position.x - halfWidth, position.y + halfHeight, 0f),
					Dirrection = new Vector3(halfWidth * 2f, 0f, 0f)
				},
				new RealSizeRay
				{
					Origin = new Vector3(position.x + halfWidth, position.y + halfHeight, 0f),
					Dirrection = new Vector3(0f, (0f - halfHeight) * 2f, 0f)
				},
				new RealSizeRay
				{
					Origin = new Vector3(position.x + halfWidth, position.y - halfHeight, 0f),
					Dirrection = new Vector3((0f - halfWidth) * 2f, 0f, 0f)
				}
			};
			Vector3 intersectionPoint;
			int borderIndex = 0;
			do
			{
				intersects = IsGoalRayIntersectsBorder(borders[borderIndex].Origin, borders[borderIndex].Dirrection, position, _goalPoint - position, out intersectionPoint);
				borderIndex++;
			}
			while (!intersects && borderIndex < 4);
			// A goal inside the view never reaches an edge, so no border intersects and the arrow
			// stays hidden.
			_instance.SetActive(intersects);
			if (!intersects)
			{
				return;
			}
			Vector3 toGoal = _goalPoint - intersectionPoint;
			// Signed angle from the left-pointing base: for a goal straight above the crossing,
			// the angle is 90 and the cross product's z is -1, so the arrow turns by -90, rotating
			// left to up.
			int sign = ((!(Vector3.Cross(_baseOrientation, toGoal).z <= 0f)) ? 1 : (-1));
			x = Vector3.Angle(_baseOrientation, toGoal) * (float)sign;
			if (_instance != null)
			{
				// Converts the world crossing to screen pixels with the main camera, then into the
				// UI camera's world space where the arrow lives.
				_instance.transform.position = uICamera.ScreenToWorldPoint(camera.WorldToScreenPoint(intersectionPoint));
				_instance.transform.eulerAngles = new Vector3(0f, 0f, x);
			}
		}

		private bool IsGoalRayIntersectsBorder(Vector3 originBorder, Vector3 dirBorder, Vector3 originGoalRay, Vector3 dirGoalRay, out Vector3 intersectionPoint)
		{
			bool intersects = originBorder.LineLineIntersection(dirBorder, originGoalRay, dirGoalRay, out intersectionPoint);
			intersects &= intersectionPoint.IsPointBelognsToVector(originBorder, originBorder + dirBorder);
			return intersects & intersectionPoint.IsPointBelognsToVector(originGoalRay, originGoalRay + dirGoalRay);
		}
	}
}
