/*
 * Wraps a pool handle as a building entity, adding nothing beyond the Entity base.
 */
using System;

namespace Rage
{
	[Serializable]
	public sealed class Building : Entity
	{
		protected internal Building(PoolHandle handle) : base(handle)
		{
		}
	}
}
