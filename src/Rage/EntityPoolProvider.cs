namespace Rage
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// The hook's pool of handleables: one object per <see cref="PoolHandle"/>, given as the object is created and taken back on deletion.
	/// </summary>
	public sealed class EntityPoolProvider
	{
		/// <summary>
		/// A removed item leaves null in its slot, so the other items keep their index.
		/// </summary>
		private readonly List<IHandleable> _Slots = new List<IHandleable>();
		private readonly Dictionary<uint, IHandleable> _Items = new Dictionary<uint, IHandleable>();

		internal EntityPoolProvider()
		{
		}

		/// <summary>
		/// Gets a number that changes whenever an item is added or removed.
		/// </summary>
		public int Version { get; private set; }

		/// <summary>
		/// Gets the number of slots of the pool.
		/// </summary>
		public int Capacity => _Slots.Count;

		/// <summary>
		/// Gives a new handle of the game for an item that is about to be added.
		/// </summary>
		internal PoolHandle NewHandle() => GTA5.NativeTable.NewHandle();

		internal void Add(PoolHandle handle, IHandleable item)
		{
			lock (_Items)
			{
				_Items[handle] = item;
				// The first free slot is reused, so slots [a, null, c] put the new item at index 1
				// and Capacity stays 3. The list only grows when no slot is null.
				int free = _Slots.FindIndex(slot => slot is null);
				if (free < 0) _Slots.Add(item);
				else _Slots[free] = item;
				Version++;
			}
		}

		internal void Remove(PoolHandle handle)
		{
			lock (_Items)
			{
				// An unknown handle returns here without changing Version.
				if (!_Items.TryGetValue(handle, out IHandleable item)) return;
				_Items.Remove(handle);
				_Slots[_Slots.FindIndex(slot => ReferenceEquals(slot, item))] = null;
				Version++;
			}
		}

		internal IHandleable Get(PoolHandle handle)
		{
			lock (_Items) return _Items.TryGetValue(handle, out IHandleable item) ? item : null;
		}

		internal ulong GetHandleAtIndex(int index)
		{
			lock (_Items) return index < _Slots.Count ? _Slots[index]?.Handle ?? 0u : 0u;
		}

		internal T[] GetAll<T>() where T : IHandleable
		{
			lock (_Items) return _Slots.OfType<T>().ToArray();
		}

		/// <summary>
		/// Gets the <see cref="Camera"/> of a camera handle of the game, adding it to the pool the first time.
		/// </summary>
		public Camera GetCamera(PoolHandle handle)
		{
			if (handle == 0) return null;

			lock (_Items)
			{
				// Monitor locks are reentrant, so Get taking _Items again inside this lock cannot
				// deadlock.
				return Get(handle) as Camera ?? new Camera(handle);
			}
		}
	}
}
