/*
 * A two-component float vector with addition, subtraction, exact equality and invariant
 * formatting; it has no scalar or length operations.
 */
using System;

namespace Rage
{
	/// <summary>
	/// A vector in two dimensions.
	/// </summary>
	[Serializable]
	public struct Vector2 : IEquatable<Vector2>
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);

		public static bool operator ==(Vector2 a, Vector2 b) => a.Equals(b);

		public static bool operator !=(Vector2 a, Vector2 b) => !a.Equals(b);

		/// <summary>
		/// Floats are compared exactly, so NaN never equals itself and 0f equals -0f.
		/// </summary>
		public bool Equals(Vector2 other) => X == other.X && Y == other.Y;

		public override bool Equals(object obj) => obj is Vector2 other && Equals(other);

		/// <summary>
		/// Y's hash is shifted two bits before the XOR, so swapping X and Y usually changes the
		/// hash.
		/// </summary>
		public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() << 2);

		public override string ToString() => FormattableString.Invariant($"X:{X} Y:{Y}");
	}
}
