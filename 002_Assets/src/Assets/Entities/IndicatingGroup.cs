/*
 * Clusters nearby grid positions under one off-screen arrow. A position joins when it lies within
 * ZoneSize of any member, and the arrow aims at the average of all members. The arrow is recreated
 * on each change and destroyed when the group empties.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
	public class IndicatingGroup
	{
		private Vector3 ZoneSize;

		private OutOfScreenPointer _pointer;

		public Vector3 Center { get; private set; }

		public List<Vector3> Positions { get; private set; }

		public IndicatingGroup()
		{
			Positions = new List<Vector3>();
			Center = new Vector3();
			// Default half-extent of 5 on X and Y; a position joins when its offset from some
			// member is at most this on both axes.
			ZoneSize = new Vector3(5.0, 5.0, 0.0);
		}

		public IndicatingGroup(Vector3 zoneSize)
			: this()
		{
			ZoneSize = zoneSize;
		}

		public bool TryAddPosition(Vector3 pos)
		{
			bool alreadyContained = Positions.Contains(pos);
			if (alreadyContained)
			{
				// A duplicate is reported as accepted without being added again, so the same point
				// never counts twice in the center.
				return true;
			}
			if (IsPositionNearCurrentGroup(pos))
			{
				Positions.Add(pos);
				RecalculateCenter();
				if (_pointer == null)
				{
					_pointer = new OutOfScreenPointer(MonoSingleton<Toolbox>.Instance.OSPSystem.OSPParent);
				}
				_pointer.SetGoal(Center);
				_pointer.Create();
				return true;
			}
			return false;
		}

		public bool TryRemovePosition(Vector3 pos)
		{
			if (Positions.Remove(pos))
			{
				if (Positions.Count > 0)
				{
					RecalculateCenter();
					if (_pointer == null)
					{
						_pointer = new OutOfScreenPointer(MonoSingleton<Toolbox>.Instance.OSPSystem.OSPParent);
					}
					_pointer.SetGoal(Center);
					_pointer.Create();
				}
				else if (_pointer != null)
				{
					_pointer.Destroy();
				}
				return true;
			}
			return false;
		}

		public bool IsPositionNearCurrentGroup(Vector3 pos)
		{
			bool isNear = false;
			if (Positions.Count == 0)
			{
				isNear = true;
			}
			else
			{
				for (int i = 0; i < Positions.Count && !isNear; i++)
				{
					Vector3 position = Positions[i];
					// Example with zone (5,5): member (10,10) accepts (14,6) because 14<=15 and
					// 6>=5, but rejects (16,10) because 16>15.
					isNear |= pos.X <= position.X + ZoneSize.X && pos.X >= position.X - ZoneSize.X && pos.Y <= position.Y + ZoneSize.Y && pos.Y >= position.Y - ZoneSize.Y;
				}
			}
			return isNear;
		}

		private void RecalculateCenter()
		{
			int count = 0;
			Vector3 sum = new Vector3();
			for (count = 0; count < Positions.Count; count++)
			{
				sum += Positions[count];
			}
			Center = sum / count;
		}

		public void UpdatePointer()
		{
			if (_pointer != null)
			{
				_pointer.Update();
			}
		}

		public void Destroy()
		{
			if (Positions != null)
			{
				Positions.Clear();
			}
			if (_pointer != null)
			{
				_pointer.Destroy();
			}
		}
	}
}
