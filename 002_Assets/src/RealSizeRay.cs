/*
 * Plain origin-and-direction pair whose direction keeps its length; the default starts at zero and
 * points along (1, 1, 1).
 */
using UnityEngine;

/// <summary>
/// Implementation of Unity's "Ray" class but with real 3D direction, not like in the Ray in Unity it always have to be normalized
/// Just for more flexible test
/// </summary>
public class RealSizeRay
{
	public Vector3 Origin;
	public Vector3 Dirrection;

	public RealSizeRay()
	{
		Origin = Vector3.zero;
		Dirrection = Vector3.one;
	}

	public RealSizeRay(Vector3 origin, Vector3 dirrection)
	{
		Origin = origin;
		Dirrection = dirrection;
	}
}
