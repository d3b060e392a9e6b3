/*
 * Wraps a uint handle with value equality. It converts to and from uint implicitly, but int needs
 * an explicit cast, which keeps the bits as they are.
 */
using System;

namespace Rage
{
	/// <summary>
	/// The handle of an item in one of the hook's pools; 0 is no item.
	/// </summary>
	[Serializable]
	public struct PoolHandle : IEquatable<PoolHandle>
	{
		public PoolHandle(uint value)
		{
			Value = value;
		}

		public uint Value { get; }

		/// <summary>
		/// Values above int.MaxValue come out negative in an unchecked context; for example,
		/// 0x80000000 gives int.MinValue.
		/// </summary>
		public int ToInt32() => (int)Value;

		public static implicit operator PoolHandle(uint value) => new PoolHandle(value);

		public static implicit operator uint(PoolHandle handle) => handle.Value;

		/// <summary>
		/// Negative ints wrap, so -1 becomes uint.MaxValue (4294967295) and is not the empty handle
		/// 0.
		/// </summary>
		public static explicit operator PoolHandle(int value) => new PoolHandle((uint)value);

		public static explicit operator int(PoolHandle handle) => (int)handle.Value;

		public static bool operator ==(PoolHandle a, PoolHandle b) => a.Value == b.Value;

		public static bool operator !=(PoolHandle a, PoolHandle b) => a.Value != b.Value;

		public bool Equals(PoolHandle other) => Value == other.Value;

		public override bool Equals(object obj) => obj is PoolHandle other && Equals(other);

		/// <summary>
		/// Uses the same bit reinterpretation as ToInt32, so equal handles always hash equally.
		/// </summary>
		public override int GetHashCode() => (int)Value;

		public override string ToString() => Value.ToString();
	}
}
