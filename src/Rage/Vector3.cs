/*
 * A world-space float vector with arithmetic, length, distance, dot and cross products,
 * normalizing, and conversion of a direction into a heading or a Rotator. ToRotator builds on
 * ToNormalized and ToHeading, and equality compares each component exactly.
 */
using System;

namespace Rage
{
	/// <summary>
	/// A vector in three dimensions: X to the east, Y to the north and Z up.
	/// </summary>
	[Serializable]
	public struct Vector3 : IEquatable<Vector3>
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Vector3 Zero => new Vector3(0f, 0f, 0f);

		public float Length() => (float)Math.Sqrt(LengthSquared());

		public float LengthSquared() => X * X + Y * Y + Z * Z;

		public static float Distance(Vector3 a, Vector3 b) => (a - b).Length();

		/// <summary>
		/// Z is dropped before measuring, so two points stacked vertically have distance 0.
		/// </summary>
		public static float Distance2D(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, 0f).Length();

		public Vector3 ToNormalized()
		{
			float length = Length();
			// A zero vector has no direction, so Zero is returned instead of dividing 0 by 0,
			// which would give NaN components.
			return length == 0f ? Zero : this / length;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

		public static float Dot(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

		/// <summary>
		/// The rotation (pitch and yaw, in degrees) that points the forward axis along this direction.
		/// </summary>
		public Rotator ToRotator()
		{
			Vector3 direction = ToNormalized();
			// Rounding can push a normalized Z just past ±1, where Asin gives NaN, so Z is clamped
			// first; (0, 1, 1) gives Z ≈ 0.707 and pitch 45.
			float pitch = (float)(Math.Asin(Math.Max(-1f, Math.Min(1f, direction.Z))) * 180.0 / Math.PI);
			// Roll stays 0 because a single direction fixes no rotation about itself.
			return new Rotator(pitch, 0f, ToHeading());
		}

		/// <summary>
		/// The heading in degrees, 0 to the north and growing counter-clockwise.
		/// </summary>
		public float ToHeading()
		{
			// North (0, 1) gives 0 and west (-1, 0) gives 90; east (1, 0) gives -90, which the
			// next line turns into 270.
			float heading = (float)(Math.Atan2(-X, Y) * 180.0 / Math.PI);
			return heading < 0f ? heading + 360f : heading;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

		public static Vector3 operator -(Vector3 a) => new Vector3(-a.X, -a.Y, -a.Z);

		public static Vector3 operator *(Vector3 a, float scale) => new Vector3(a.X * scale, a.Y * scale, a.Z * scale);

		public static Vector3 operator *(float scale, Vector3 a) => a * scale;

		public static Vector3 operator /(Vector3 a, float scale) => new Vector3(a.X / scale, a.Y / scale, a.Z / scale);

		public static bool operator ==(Vector3 a, Vector3 b) => a.Equals(b);

		public static bool operator !=(Vector3 a, Vector3 b) => !a.Equals(b);

		public bool Equals(Vector3 other) => X == other.X && Y == other.Y && Z == other.Z;

		public override bool Equals(object obj) => obj is Vector3 other && Equals(other);

		public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() << 2) ^ (Z.GetHashCode() >> 2);

		public override string ToString() => FormattableString.Invariant($"X:{X} Y:{Y} Z:{Z}");
	}
}
