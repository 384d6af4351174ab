/*
 * Grid coordinate type that stores X, Y and Z in a protobuf message so positions serialize
 * directly. Values convert to and from Unity vectors and colors, and to world positions through
 * GridUtils. They compare exactly, approximately or by length. Transpanent swaps X and Y across a
 * list, which placement uses to rotate a footprint.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using UnityEngine;

namespace Assets.Common
{
	/// <summary>
	/// Assets.Common.Vector3. Implementation of top grid coordinates positions
	/// </summary>
	public class Vector3
	{

		/// <summary>
		/// This is null only after the proto constructor receives null; getters then read 0, and
		/// setters create the message.
		/// </summary>
		private Vector3_Proto _vector3;

		#region CONSTRUCTORS

		public Vector3()
		{
			_vector3 = new Vector3_Proto
			{
				X = 0,
				Y = 0,
				Z = 0
			};
		}

		public Vector3(double x, double y, double z = 0)
		{
			_vector3 = new Vector3_Proto();
			X = x;
			Y = y;
			Z = z;
		}

		/// <summary>
		/// Components are cast to int, so (1.7, -1.7) becomes (1, -1).
		/// </summary>
		public Vector3(Vector2 v) : this((int)v.x, (int)v.y) { }

		public Vector3(Color c) : this(c.r, c.g, c.b) { }

		public Vector3(UnityEngine.Vector3 v) : this(v.x, v.y, v.z) { }

		public Vector3(Vector3 v) : this(v.X, v.Y, v.Z) { }

		/// <summary>
		/// The given message is wrapped, not copied, so later writes through this vector change it.
		/// </summary>
		public Vector3(Vector3_Proto vector3)
		{
			_vector3 = vector3;
		}

		#endregion

		public double X
		{
			get { return _vector3 == null ? 0 : _vector3.X; }
			set
			{
				if (_vector3 == null)
				{
					_vector3 = new Vector3_Proto();
				}
				_vector3.X = value;
			}
		}

		public double Y
		{
			get { return _vector3 == null ? 0 : _vector3.Y; }
			set
			{
				if (_vector3 == null)
				{
					_vector3 = new Vector3_Proto();
				}
				_vector3.Y = value;
			}
		}

		public double Z
		{
			get { return _vector3 == null ? 0 : _vector3.Z; }
			set
			{
				if (_vector3 == null)
				{
					_vector3 = new Vector3_Proto();
				}
				_vector3.Z = value;
			}
		}

		/// <summary>
		/// Convert this Vector3 to World position - this depends upon game's grid type
		/// </summary>
		public UnityEngine.Vector3 ToWorld()
		{
			// The result depends on GridUtils' grid layout.
			return GridUtils.CalculatePosition(this);
		}

		public UnityEngine.Vector3 ToUnityVector3()
		{
			return new UnityEngine.Vector3((float)X, (float)Y, (float)Z);
		}

		public Color ToColor()
		{
			return new Color((float)X, (float)Y, (float)Z);
		}

		public override string ToString()
		{
			return string.Concat("(X = ", X, ", Y = ", Y, ", Z = ", Z, ")");
		}

		/// <summary>
		/// Returns a fresh message, so editing it does not affect this vector.
		/// </summary>
		public Vector3_Proto ToProto()
		{
			return new Vector3_Proto
			{
				X = X,
				Y = Y,
				Z = Z
			};
		}

		/// <summary>
		/// Hash code combined from the three coordinates.
		/// </summary>
		/// <returns>
		/// The hash code.
		/// </returns>
		public override int GetHashCode()
		{
			// For (0,0,0) each component hash is 0, so the result is ((13*7)*7)*7 = 4459; larger
			// values wrap in unchecked arithmetic.
			var hash = 13;
			hash = (hash * 7) + X.GetHashCode();
			hash = (hash * 7) + Y.GetHashCode();
			hash = (hash * 7) + Z.GetHashCode();
			return hash;
		}

		public static Vector3 operator +(Vector3 first, Vector3 second)
		{
			return new Vector3(first.X + second.X, first.Y + second.Y, first.Z + second.Z);
		}

		public static Vector3 operator -(Vector3 first, Vector3 second)
		{
			return new Vector3(first.X - second.X, first.Y - second.Y, first.Z - second.Z);
		}

		public static bool operator ==(Vector3 first, Vector3 second)
		{
			if (ReferenceEquals(first, second))
			{
				return true;
			}
			if (((object)first == null) || ((object)second == null))
			{
				return false;
			}
			// Components are compared as exact doubles; IsApproximatelyEqualTo tolerates rounding
			// noise.
			return first.X == second.X && first.Y == second.Y && first.Z == second.Z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			var otherVector = (Vector3)obj;

			return (X == otherVector.X) && (Y == otherVector.Y) && (Z == otherVector.Z);
		}

		public bool IsApproximatelyEqualTo(Vector3 other)
		{
			// Each axis must differ by less than 0.00001.
			var epsilon = 0.00001;
			return Math.Abs(X - other.X) < epsilon && Math.Abs(Y - other.Y) < epsilon && Math.Abs(Z - other.Z) < epsilon;
		}

		public static bool operator >(Vector3 a, Vector3 b)
		{
			// Ordering compares lengths only: (3,4,0) has length 5 and is greater than (0,0,4)
			// with length 4, while vectors of equal length are neither greater nor less.
			return Math.Sqrt(a.X * a.X + a.Y * a.Y + a.Z * a.Z) > Math.Sqrt(b.X * b.X + b.Y * b.Y + b.Z * b.Z);
		}

		public static bool operator >=(Vector3 a, Vector3 b)
		{
			return Math.Sqrt(a.X * a.X + a.Y * a.Y + a.Z * a.Z) >= Math.Sqrt(b.X * b.X + b.Y * b.Y + b.Z * b.Z);
		}

		public static bool operator <(Vector3 a, Vector3 b)
		{
			// Defined through > with the operands swapped.
			return b > a;
		}

		public static bool operator <=(Vector3 a, Vector3 b)
		{
			return b >= a;
		}

		public static Vector3 operator /(Vector3 a, float b)
		{
			return new Vector3(a.X / b, a.Y / b, a.Z / b);
		}

		/// <summary>
		/// Return transpanent list of Vector3
		/// </summary>
		public static List<Vector3> Transpanent(List<Vector3> list)
		{
			var newList = new List<Vector3>();
			for (var i = 0; i < list.Count; i++)
			{
				// Z is kept, so (2,1,0) becomes (1,2,0).
				newList.Add(new Vector3(list[i].Y, list[i].X, list[i].Z));
			}
			return newList;
		}

		#region MATH FUCNTIONS

		public bool IsNull()
		{
			return _vector3 == null;
		}

		public Vector3 Abs()
		{
			return new Vector3(Math.Abs(X), Math.Abs(Y), Math.Abs(Z));
		}

		public double Magnitude()
		{
			return Math.Sqrt((X * X) + (Y * Y) + (Z * Z));
		}

		/// <summary>
		/// A type of -1 floors, 0 rounds and 1 ceils; any other value returns an unchanged copy.
		/// Math.Round rounds halves to even, so 2.5 becomes 2.
		/// </summary>
		private Vector3 Round(int type = 0)
		{
			// Works on a copy so this vector is left unchanged.
			var elem = new Vector3(this);
			switch (type)
			{
				case -1:
					elem.X = Math.Floor(elem.X);
					elem.Y = Math.Floor(elem.Y);
					elem.Z = Math.Floor(elem.Z);
					break;
				case  0:
					elem.X = Math.Round(elem.X);
					elem.Y = Math.Round(elem.Y);
					elem.Z = Math.Round(elem.Z);
					break;
				case  1:
					elem.X = Math.Ceiling(elem.X);
					elem.Y = Math.Ceiling(elem.Y);
					elem.Z = Math.Ceiling(elem.Z);
					break;
			}
			return elem;
		}

		public Vector3 Floor()
		{
			return Round(-1);
		}

		public Vector3 Round()
		{
			return Round(0);
		}

		public Vector3 Ceil()
		{
			return Round(1);
		}
		#endregion
	}
}
