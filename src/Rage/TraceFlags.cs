/*
 * Bit flags for what a trace hits; combine them with |, and IntersectEverything sets all 32 bits.
 */
using System;

namespace Rage
{
	/// <summary>
	/// What a trace intersects.
	/// </summary>
	[Flags]
	public enum TraceFlags : uint
	{
		None = 0,
		IntersectWorld = 1,
		IntersectVehicles = 2,
		IntersectPeds = 4,
		IntersectRagdolls = 8,
		IntersectObjects = 16,
		IntersectWater = 32,
		IntersectFoliage = 256,
		IntersectEverything = 0xFFFFFFFF,
	}
}
