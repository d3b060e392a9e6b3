using System;

namespace Rage
{
	/// <summary>
	/// A rotation in degrees: pitch about the X axis, roll about the Y axis and yaw (the heading) about the Z axis.
	/// </summary>
	[Serializable]
	public struct Rotator : IEquatable<Rotator>
	{
		public float Pitch;
		public float Roll;
		public float Yaw;

		public Rotator(float pitch, float roll, float yaw)
		{
			Pitch = pitch;
			Roll = roll;
			Yaw = yaw;
		}

		public static Rotator Zero => new Rotator(0f, 0f, 0f);

		/// <summary>
		/// The unit direction of the forward (Y) axis under this rotation.
		/// </summary>
		public Vector3 ToVector()
		{
			// Roll is ignored, because turning about the forward axis does not move it. Yaw 90
			// with Pitch 0 gives (-1, 0, 0), which is west.
			double pitch = Pitch * Math.PI / 180.0, yaw = Yaw * Math.PI / 180.0;
			return new Vector3((float)(-Math.Sin(yaw) * Math.Cos(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)), (float)Math.Sin(pitch));
		}

		/// <summary>
		/// The same rotation as a quaternion: yaw, then pitch, then roll.
		/// </summary>
		public Quaternion ToQuaternion()
		{
			// Dividing by 360 halves each angle, as quaternion factors need: Yaw 90 gives (0, 0,
			// 0.707, 0.707).
			double p = Pitch * Math.PI / 360.0, r = Roll * Math.PI / 360.0, y = Yaw * Math.PI / 360.0;
			Quaternion yaw = new Quaternion(0f, 0f, (float)Math.Sin(y), (float)Math.Cos(y));
			Quaternion pitch = new Quaternion((float)Math.Sin(p), 0f, 0f, (float)Math.Cos(p));
			Quaternion roll = new Quaternion(0f, (float)Math.Sin(r), 0f, (float)Math.Cos(r));
			// Rotating by this product applies roll first, then pitch, then yaw, about the fixed
			// axes.
			return yaw * pitch * roll;
		}

		public static bool operator ==(Rotator a, Rotator b) => a.Equals(b);

		public static bool operator !=(Rotator a, Rotator b) => !a.Equals(b);

		public bool Equals(Rotator other) => Pitch == other.Pitch && Roll == other.Roll && Yaw == other.Yaw;

		public override bool Equals(object obj) => obj is Rotator other && Equals(other);

		public override int GetHashCode() => Pitch.GetHashCode() ^ (Roll.GetHashCode() << 2) ^ (Yaw.GetHashCode() >> 2);

		public override string ToString() => FormattableString.Invariant($"Pitch:{Pitch} Roll:{Roll} Yaw:{Yaw}");
	}
}
