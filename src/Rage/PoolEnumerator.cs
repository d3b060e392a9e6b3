namespace Rage
{
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Enumerates the items of a game pool that are valid for <typeparamref name="HT"/>.
	/// </summary>
	/// <typeparam name="HT">The type of objects to enumerate in the pool.</typeparam>
	public abstract class PoolEnumerator<HT> : IEnumerable<HT> where HT : IHandleable
	{
		/// <summary>
		/// Snapshot from the last sweep, reused until the entity pool's Version changes.
		/// </summary>
		private readonly List<HT> _Items = new List<HT>();
		private bool _Swept;

		/// <summary>
		/// Creates a new <see cref="PoolEnumerator{HT}"/> instance over the game pool at the specified address.
		/// </summary>
		/// <param name="pool">The address of the target game pool.</param>
		protected PoolEnumerator(ulong pool)
		{
			Pool = pool;
		}

		/// <summary>
		/// Gets the address of the source game pool.
		/// </summary>
		protected ulong Pool { get; }

		/// <summary>
		/// Gets the number of items found by the last sweep.
		/// </summary>
		public int Count
		{
			get
			{
				Sweep();
				return _Items.Count;
			}
		}

		private int _Version = -1;

		/// <summary>
		/// Prepares a sweep of the hook's entity pool (<see cref="Game.EntityPoolProvider"/>), whose addresses are its handles.
		/// </summary>
		protected virtual void Initialize()
		{
			_Version = Game.EntityPoolProvider.Version;
		}

		protected virtual bool HasBeenModified() => _Version != Game.EntityPoolProvider.Version;

		protected virtual ulong TryGetItemAtIndex(int index) => Game.EntityPoolProvider.GetHandleAtIndex(index);

		protected virtual int GetPoolCapacity() => Game.EntityPoolProvider.Capacity;

		protected abstract bool IsItemValid(ulong address);

		protected abstract IHandleable GetHandleableByAddress(ulong address);

		private void Sweep()
		{
			// Count and enumeration share one snapshot; a new sweep happens only when the pool's
			// Version has moved.
			if (_Swept && !HasBeenModified()) return;

			// Version is read before the scan, so a change during the scan triggers another sweep
			// next time.
			Initialize();
			_Swept = true;
			_Items.Clear();
			int capacity = GetPoolCapacity();

			for (int i = 0; i < capacity; ++i)
			{
				ulong address = TryGetItemAtIndex(i);

				// 0 marks an empty slot. An item must pass IsItemValid and also resolve to HT.
				if (address != 0 && IsItemValid(address) && GetHandleableByAddress(address) is HT item)
					_Items.Add(item);
			}
		}

		public IEnumerator<HT> GetEnumerator()
		{
			Sweep();
			// Hands out a copy, so a later sweep that clears _Items cannot disturb a running
			// foreach.
			return ((IEnumerable<HT>)_Items.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
