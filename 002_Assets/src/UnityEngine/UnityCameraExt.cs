/*
 * Computes the world-space view rectangle of an orthographic camera, optionally at another
 * position or zoom, and animates orthographic size as a coroutine.
 */
using UnityEngine;
using System.Collections;

namespace UnityEngine
{
public static class UnityCameraExt
{
	public static Bounds Bounds( this Camera camera, bool bounds2D = true )
	{
		return Bounds( camera, Vector3.zero, bounds2D );
	}

	public static Bounds BoundsOnPosition( this Camera camera, Vector3 newPosition, bool bounds2D = true )
	{
		Vector3 offset = newPosition - camera.transform.position;
		return Bounds( camera, offset, bounds2D );
	}

	public static Bounds BoundsOnScale( this Camera camera, float newOrthographicSize, bool bounds2D = true )
	{
		Bounds bounds = Bounds( camera, bounds2D );
		// Extents grow by the size change in y and by that change times aspect in x; going from
		// size 5 to 6 at aspect 1.6 adds 1.6 and 1.
		float change = newOrthographicSize - camera.orthographicSize;
		bounds.extents += new Vector3( change * camera.aspect, change );
		return bounds;
	}

	public static Bounds BoundsOnScale( this Camera camera, Vector4 scale, bool bounds2D = true )
	{
		Bounds bounds = Bounds( camera, bounds2D );
		Vector3 extentsChange = new Vector3( (scale.z + scale.x) / 2, (scale.y + scale.w) / 2, 0 );
		// Each axis scales its extents by the mean of its two side factors, then the centre shifts
		// by half their difference times the new extents.
		bounds.extents = bounds.extents.MultScalar( extentsChange );
		Vector3 boundsCenterPositionChange = new Vector3( (scale.z - scale.x) / 2, (scale.y - scale.w) / 2, 0 );
		bounds.center += boundsCenterPositionChange.MultScalar( bounds.extents );
		return bounds;
	}


	public static Bounds Bounds( this Camera camera, Vector3 offset, bool bounds2D = true )
	{
		// orthographicSize is half the view height; size 5 at aspect 1.6 gives a box 16 wide and
		// 10 high.
		float screenHeight = camera.orthographicSize * 2;
		Bounds bounds = new Bounds( camera.transform.position + offset, new Vector3( screenHeight * camera.aspect, screenHeight ) );
		if( bounds2D )
		{
			Vector3 center = bounds.center;
			center.z = 0;
			bounds.center = center;
		}
		return bounds;
	}

    public static IEnumerator OrthographicSizeTo(this Camera camera, float size, float duration)
    {
		if (camera.orthographic)
        {
			float elapsed = 0, startSize = camera.orthographicSize, zoom = size - startSize;
			while (elapsed < duration)
            {
				// MoveTowards caps elapsed at duration, so the last step lands exactly on the
				// target; with zero duration the loop is skipped and the size is set directly.
				elapsed = Mathf.MoveTowards(elapsed, duration, Time.deltaTime);
				camera.orthographicSize = startSize + zoom * (elapsed / duration);
				yield return 0;
			}
			camera.orthographicSize = size;
		}
	}
}
}
