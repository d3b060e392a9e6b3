namespace Rage
{
	/// <summary>
	/// Enumerates the hook's entity pool (<see cref="Game.EntityPoolProvider"/>) slot by slot; the address of an item is its handle.
	/// </summary>
	/// <typeparam name="HT">The type of objects to enumerate in the pool.</typeparam>
	public abstract class SimplePoolEnumerator<HT> : PoolEnumerator<HT> where HT : IHandleable
	{
		private int _Version = -1;

		protected SimplePoolEnumerator(ulong pool) : base(pool)
		{
		}

		protected override void Initialize()
		{
			_Version = Game.EntityPoolProvider.Version;
		}

		protected override bool HasBeenModified() => _Version != Game.EntityPoolProvider.Version;

		protected override ulong TryGetItemAtIndex(int index) => Game.EntityPoolProvider.GetHandleAtIndex(index);

		protected override int GetPoolCapacity() => Game.EntityPoolProvider.Capacity;
	}
}
