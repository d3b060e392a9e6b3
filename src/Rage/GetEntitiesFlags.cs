/*
 * Bit flags that choose which entity kinds to consider and which to exclude; members combine with
 * bitwise OR, and some are unions of single bits.
 */
using System;

namespace Rage
{
	/// <summary>
	/// Specifies which entities to consider or exclude when gathering entities.
	/// </summary>
	[Flags]
	public enum GetEntitiesFlags : ulong
	{
		ConsiderCars = 1ul,
		ConsiderBikes = 2ul,
		ConsiderBoats = 4ul,
		ConsiderPlanes = 8ul,
		ConsiderHelicopters = 16ul,
		ConsiderTrains = 32ul,
		ConsiderBicycles = 64ul,
		ConsiderQuadBikes = 128ul,
		ConsiderAirVehicles = 24ul,
		/// <summary>
		/// 227 is cars, bikes, trains, bicycles and quad bikes (1+2+32+64+128), so boats and air
		/// vehicles are left out.
		/// </summary>
		ConsiderGroundVehicles = 227ul,
		ConsiderAllVehicles = 255ul,
		ConsiderHumanPeds = 256ul,
		ConsiderAnimalPeds = 512ul,
		ConsiderAllPeds = 768ul,
		ConsiderAllObjects = 1024ul,
		ExcludePoliceOfficers = 2048ul,
		ExcludeOccupiedVehicles = 4096ul,
		ExcludeEmptyVehicles = 8192ul,
		ExcludePlayerVehicleIfDriver = 16384ul,
		ExcludePlayerVehicleIfPassenger = 32768ul,
		ExcludePlayerVehicle = 49152ul,
		ExcludePlayerPed = 65536ul,
		ExcludePoliceCars = 131072ul,
		ExcludeAmbulances = 262144ul,
		ExcludeFiretrucks = 524288ul,
		/// <summary>
		/// 917504 is police cars, ambulances and firetrucks together (131072+262144+524288).
		/// </summary>
		ExcludeEmergencyVehicles = 917504ul
	}
}
