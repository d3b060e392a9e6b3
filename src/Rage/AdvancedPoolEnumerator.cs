namespace Rage
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Provides an extended <see cref="PoolEnumerator"/> which enumerates an SHDN game pool.
	/// </summary>
	/// <typeparam name="HT">The type of objects to enumerate in the pool. Must be <see cref="IHandleable"/> and may implement <see cref="IAddressable"/>.</typeparam>
	public abstract class AdvancedPoolEnumerator<HT> : PoolEnumerator<HT> where HT : IHandleable
	{
		/// <summary>
		/// Creates a new <see cref="AdvancedPoolEnumerator{HT}"/> instance by specifying the address of the source game pool.
		/// </summary>
		/// <param name="pool">The address of the target game pool.</param>
		public AdvancedPoolEnumerator(ulong pool) : base(pool) { }

		/// <summary>
		/// Initializes this instance and prepares for enumeration.
		/// </summary>
		protected override void Initialize() => base.Initialize();

		/// <summary>
		/// Determines whether the source game pool has been modified since the last sweep.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the original game pool <i>is</i> modified;
		/// <see langword="false"/> if the original pool has <i>not</i> been modified.
		/// </returns>
		/// <exception cref="AccessViolationException">
		/// An access violation occurred when reading the pool or an item in the pool.
		/// </exception>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool HasBeenModified() => base.HasBeenModified();

		/// <summary>
		/// Tries to get the handle of the item in the source game pool at the specified
		/// absolute index.
		/// </summary>
		/// <param name="index">The absolute index of the item in the pool.</param>
		/// <returns>
		/// A <see cref="ulong"/> containing the entity handle at the respective
		/// source pool index, if present; <c>0</c> otherwise.
		/// </returns>
		/// <exception cref="AccessViolationException">
		/// An access violation occurred when reading the pool or an item in the pool.
		/// </exception>
		/// <remarks>
		/// Classes inheriting from <see cref="AdvancedPoolEnumerator{HT}"/> are required to
		/// declare a public method with a specific name and signature to get the item at
		/// the specified index when they are instantiated. By using (for example) the
		/// <see cref="HandleConvert"/> class, you can ignore unnecessary boilerplate handle
		/// generation code. Use the example below:
		/// <para>
		/// public ulong TryToGetHandle(uint absoluteIndex)
		/// {
		///		// Define this method in target pools which have compatible signatures.
		///		... // Get the entity at the specified absolute index; ensure it is not null.
		///		return (ulong)HandleConvert.FromEntityToInt(entity);
		/// }
		/// </para>
		/// </remarks>
		protected override ulong TryGetItemAtIndex(int index) => base.TryGetItemAtIndex(index);

		/// <summary>
		/// Gets the capacity of the source pool.
		/// This does not indicate how many items are in the game pool at any given time;
		/// it indicates how many items <i>can</i> be stored in the pool as defined by game code, if all
		/// available slots were occupied (i.e. the maximum allowed index).
		/// If the original game pool is full, this should be equal to <see cref="PoolEnumerator{HT}.Count"/>.
		/// </summary>
		/// <returns>
		/// The capacity of the source game pool.
		/// </returns>
		/// <exception cref="AccessViolationException">
		/// An access violation occurred when reading the source game pool memory.
		/// </exception>
		protected override int GetPoolCapacity() => base.GetPoolCapacity();
	}
}
