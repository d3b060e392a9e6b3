/*
 * A four-component float vector with construction, exact equality and formatting only; it defines
 * no == or != operators, so comparisons go through Equals.
 */
using System;

namespace Rage
{
	/// <summary>
	/// A vector in four dimensions.
	/// </summary>
	[Serializable]
	public struct Vector4 : IEquatable<Vector4>
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public bool Equals(Vector4 other) => X == other.X && Y == other.Y && Z == other.Z && W == other.W;

		public override bool Equals(object obj) => obj is Vector4 other && Equals(other);

		public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() << 2) ^ (Z.GetHashCode() >> 2) ^ W.GetHashCode();

		/// <summary>
		/// The invariant culture keeps '.' as the decimal separator.
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"X:{X} Y:{Y} Z:{Z} W:{W}");
	}
}
