/*
 * Component-wise Vector3 helpers, plus two geometric tests: intersection of infinite lines, and
 * whether a point lies on a segment.
 */
using UnityEngine;

namespace UnityEngine
{
public static class UnityVectorExt
{
	public static Vector3 DivScalar( this Vector3 a_, Vector3 b_)
	{
		// A zero divisor component yields 0 instead of infinity or NaN.
		float result_a = b_.x != 0 ? a_.x / b_.x : 0;
		float result_b = b_.y != 0 ? a_.y / b_.y : 0;
		float result_c = b_.z != 0 ? a_.z / b_.z : 0;
		return new Vector3(result_a, result_b, result_c);
	}
	
	public static float Average(this Vector3 vec, bool asVec2 = false)
	{
		// (2,4,6) averages to 4, or to 3 when asVec2 drops z.
		return (vec.x + vec.y + (asVec2 ? 0 : vec.z)) / (asVec2 ? 2 : 3);
	}
	
	public static Vector3 ToVector3(this Vector2 vec2)
	{
		return new Vector3( vec2.x, vec2.y );
	}
	
	public static Vector2 ToVector2(this Vector3 vec3)
	{
		return new Vector2( vec3.x, vec3.y );
	}

	public static Vector3 Reverse( this Vector3 thisVec )
	{
		return new Vector3( 1 / thisVec.x, 1 / thisVec.y, 1 / thisVec.z );
	}

	public static Vector3 Abs( this Vector3 thisVec )
	{
		thisVec.x *= (thisVec.x < 0 ? -1 : 1);
		thisVec.y *= (thisVec.y < 0 ? -1 : 1);
		thisVec.z *= (thisVec.z < 0 ? -1 : 1);
		return thisVec;
	}

	public static Vector3 MultScalar( this Vector3 thisVec, Vector3 multVec )
	{
		return new Vector3( thisVec.x * multVec.x, thisVec.y * multVec.y, thisVec.z * multVec.z );
	}
	
	public static bool LineLineIntersection( this Vector3 line1Origin, Vector3 line1Dirrection, Vector3 line2Origin, Vector3 line2Dirrection, out Vector3 intersection )
	{
		Vector3 diff12 = line2Origin - line1Origin;
		Vector3 cross1               = Vector3.Cross(line1Dirrection, line2Dirrection);
		Vector3 cross2               = Vector3.Cross(diff12, line2Dirrection);
		float dotWithCross1          = Vector3.Dot(diff12, cross1);
		// The lines intersect only if they are coplanar (the offset is nearly perpendicular to
		// their cross product) and not parallel (the cross product is not near zero); otherwise
		// the method returns false with a zero vector.
		if( Mathf.Abs(dotWithCross1) < 0.0001f && cross1.sqrMagnitude > 0.0001f)
		{
			float param1 = Vector3.Dot(cross2, cross1) / cross1.sqrMagnitude;
			intersection = line1Origin + line1Dirrection * param1;
			return true;
		}

		intersection = Vector3.zero;
		return false;
	}

	public static bool IsPointBelognsToVector( this Vector3 point, Vector3 vecPoint1, Vector3 vecPoint2 )
	{
		float vecMagnitude1 = (vecPoint2 - vecPoint1).magnitude;
		float vecMagnitude2 = (vecPoint2 - point).magnitude;
		float vecMagnitude3 = (vecPoint1 - point).magnitude;
		// The point is on the segment when its distances to the two ends sum to the segment's
		// length: for ends (0,0) and (2,0), point (1,0) gives 2-1-1=0 and point (3,0) gives 2.
		float distention = Mathf.Abs( vecMagnitude1 - vecMagnitude2 - vecMagnitude3 );
		return distention < 0.0001;
	}
}
}
