namespace Rage
{
	/// <summary>
	/// Enumerates the hook's entity pool (<see cref="Game.EntityPoolProvider"/>) slot by slot; the address of an item is its handle.
	/// </summary>
	/// <typeparam name="HT">The type of objects to enumerate in the pool.</typeparam>
	public abstract class SimplePoolEnumerator<HT> : PoolEnumerator<HT> where HT : IHandleable
	{
		/// <summary>
		/// Adds nothing: the pool walk and slot access come from the defaults in PoolEnumerator.
		/// </summary>
		protected SimplePoolEnumerator(ulong pool) : base(pool)
		{
		}
	}
}
