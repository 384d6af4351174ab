/*
 * Extension methods on Bounds for containment tests that can ignore depth and for edge-wise
 * growth, plus builders that turn a sprite or a polygon collider into a Mesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
public static class UnityBoundsExt
{
	public static bool Contains( this Bounds bounds, Vector3 point, bool bounds2D )
	{
		Bounds checkedBounds = bounds;
		Vector3 checkedPoint = point;
		// Flattening zeroes the z of both the centre and the point, so depth no longer separates
		// them.
		if( bounds2D )
		{
			Vector3 center = checkedBounds.center;
			center.z = 0;
			checkedBounds.center = center;
			checkedPoint.z = 0;
		}
		return checkedBounds.Contains( checkedPoint );
	}

	public static bool Contains( this Bounds boundsBase, Bounds boundsToVerify, bool partiallyContains = false, bool is2DCheck = true )
	{
		Bounds outerBounds = boundsBase;
		Bounds innerBounds = boundsToVerify;
		if( is2DCheck )
		{
			Vector3 outerCenter = outerBounds.center;
			outerCenter.z = 0;
			outerBounds.center = outerCenter;

			Vector3 innerCenter = innerBounds.center;
			innerCenter.z = 0;
			innerBounds.center = innerCenter;
		}

		bool isMinContained = outerBounds.Contains( innerBounds.min );
		bool isMaxContained = outerBounds.Contains( innerBounds.max );
		// Only the two corners of the inner box are tested: both must be inside for full
		// containment, either one for partial.
		return partiallyContains ? isMinContained || isMaxContained : isMinContained && isMaxContained;
	}

	public static Bounds AddOffset( this Bounds boundsBase, Vector2 expandValue )
	{
		Bounds bounds = boundsBase;
		// Extents are half-sizes, so each side moves out by the offset: extents (1,1) plus (0.5,0)
		// widens a 2-wide box to 3.
		bounds.extents += expandValue.ToVector3();
		return bounds;
	}

	public static Bounds AddOffset( this Bounds boundsBase, Vector4 expandValue )
	{
		Bounds bounds = boundsBase;
		Vector3 center = bounds.center;
		// Components are per edge: x grows the left (min x) edge, z the right, y the top and w the
		// bottom. For x=1, z=0 the extents grow by 0.5 and the centre moves 0.5 left, so only the
		// left edge moves, by 1.
		Vector2 extentsChange = new Vector2( (expandValue.z + expandValue.x) / 2, (expandValue.y + expandValue.w) / 2 );
		Vector2 centerChange = extentsChange - new Vector2( expandValue.x, expandValue.w );
		bounds.center = center + centerChange.ToVector3();
		bounds.extents += extentsChange.ToVector3();
		return bounds;
	}

	public static Mesh GetSpriteMesh( this Sprite unitySprite )
	{
		Mesh mesh = new Mesh();

		List<Vector3> vertices = new List<Vector3>( unitySprite.vertices.Length );
		foreach( Vector2 vertex in unitySprite.vertices )
			vertices.Add( new Vector3( vertex.x, vertex.y, 0 ) );

		List<int> triangles = new List<int>( unitySprite.triangles.Length );
		foreach( ushort triangleIndex in unitySprite.triangles )
			triangles.Add( Convert.ToInt32( triangleIndex ) );

		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}

	public static Mesh CalculatePolygonMesh( this PolygonCollider2D polygon )
	{
		// Only the first path is used; with no path or an empty one, the error is logged and null
		// is returned.
		if( polygon.pathCount < 1 || polygon.GetPath(0).Length < 1 )
		{
			Debug.LogError( "Can create mesh from empty PolygonCollider2D" );
			return null;
		}

		Mesh mesh = new Mesh();
		Vector2[] path = polygon.GetPath(0);

		List<Vector3> vertices = new List<Vector3>( path.Length );
		foreach( Vector2 point in path )
			vertices.Add( new Vector3( point.x, point.y, 0 ) );

		mesh.vertices = vertices.ToArray();
		mesh.triangles = Triangulator.Triangulate( path );
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}
}
}
