/*
 * Identity by pool handle, equality with other handleables, and a validity check.
 */
using System;

namespace Rage
{
	public interface IHandleable : IEquatable<IHandleable>
	{
		PoolHandle Handle { get; }
		bool IsValid();
	}
}
