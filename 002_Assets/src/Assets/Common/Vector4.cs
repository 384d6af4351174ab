/*
 * Four-component value backed by a protobuf message, used to carry colors with alpha; each
 * property reads and writes the message directly.
 */
using System;

namespace Assets.Common
{
	public class Vector4
	{
		private Vector4_Proto _vector4Proto;

		public Vector4(double x = 0, double y = 0, double z = 0, double w = 0)
		{
			_vector4Proto = new Vector4_Proto();
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public Vector4(UnityEngine.Color color) : this(color.r, color.g, color.b, color.a) {  }

		/// <summary>
		/// Wraps the given message without copying it.
		/// </summary>
		public Vector4(Vector4_Proto vector4Proto)
		{
			_vector4Proto = vector4Proto;
		}

		public double X
		{
			get { return _vector4Proto.X; }
			set { _vector4Proto.X = value; }
		}

		public double Y
		{
			get { return _vector4Proto.Y; }
			set { _vector4Proto.Y = value; }
		}

		public double Z
		{
			get { return _vector4Proto.Z; }
			set { _vector4Proto.Z = value; }
		}

		public double W
		{
			get { return _vector4Proto.W; }
			set { _vector4Proto.W = value; }
		}

		public UnityEngine.Color ToColor()
		{
			return new UnityEngine.Color(Convert.ToSingle(X), Convert.ToSingle(Y), Convert.ToSingle(Z), Convert.ToSingle(W));
		}

		public Vector4_Proto ToProto()
		{
			// Returns the backing message itself, so changes to it alter this vector.
			return _vector4Proto;
		}
	}
}
