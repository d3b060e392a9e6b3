/*
 * Holds a quaternion as four public floats and converts it to a pitch, roll and yaw rotator in
 * degrees. It can also rotate vectors and combine orientations by product. Equality compares the
 * components exactly.
 */
using System;

namespace Rage
{
	/// <summary>
	/// An orientation as a unit quaternion.
	/// </summary>
	[Serializable]
	public struct Quaternion : IEquatable<Quaternion>
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Quaternion(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public static Quaternion Zero => new Quaternion(0f, 0f, 0f, 0f);

		public static Quaternion Identity => new Quaternion(0f, 0f, 0f, 1f);

		/// <summary>
		/// The same orientation as a rotator, the inverse of <see cref="Rotator.ToQuaternion"/>.
		/// </summary>
		public Rotator ToRotation()
		{
			double sinPitch = 2.0 * (W * X + Y * Z);
			// Rounding can push sinPitch just past ±1, and clamping it stops Asin from returning
			// NaN near pitch ±90°.
			double pitch = Math.Asin(Math.Max(-1.0, Math.Min(1.0, sinPitch)));
			// Atan2 covers all four quadrants. Identity gives sinPitch 0, roll atan2(0,1)=0 and
			// yaw 0, which is rotator (0,0,0).
			double roll = Math.Atan2(2.0 * (W * Y - X * Z), 1.0 - 2.0 * (X * X + Y * Y));
			double yaw = Math.Atan2(2.0 * (W * Z - X * Y), 1.0 - 2.0 * (X * X + Z * Z));
			return new Rotator((float)(pitch * 180.0 / Math.PI), (float)(roll * 180.0 / Math.PI), (float)(yaw * 180.0 / Math.PI));
		}

		/// <summary>
		/// Turns a vector by this orientation.
		/// </summary>
		internal Vector3 Rotate(Vector3 vector)
		{
			var axis = new Vector3(X, Y, Z);
			// v + w·t + q×t with t = 2(q×v) equals q v q* for a unit quaternion, without building
			// the full product.
			Vector3 t = 2f * Vector3.Cross(axis, vector);
			return vector + W * t + Vector3.Cross(axis, t);
		}

		/// <summary>
		/// The product is not commutative. Under q v q*, a*b applies b's rotation first and then
		/// a's.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
			a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
			a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W,
			a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z);

		public static bool operator ==(Quaternion a, Quaternion b) => a.Equals(b);

		public static bool operator !=(Quaternion a, Quaternion b) => !a.Equals(b);

		/// <summary>
		/// The comparison is exact, so a NaN component never equals itself. Also, q and -q give the
		/// same orientation but compare unequal.
		/// </summary>
		public bool Equals(Quaternion other) => X == other.X && Y == other.Y && Z == other.Z && W == other.W;

		public override bool Equals(object obj) => obj is Quaternion other && Equals(other);

		public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() << 2) ^ (Z.GetHashCode() >> 2) ^ W.GetHashCode();

		public override string ToString() => FormattableString.Invariant($"X:{X} Y:{Y} Z:{Z} W:{W}");
	}
}
