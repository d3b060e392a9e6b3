using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

using Microsoft.CSharp;

namespace Rage
{
	#nullable enable

	#pragma warning disable CA1720

	#region Enums
	public enum WeatherType
	{
		ExtraSunny = 0,
		Clear = 1,
		Clouds = 2,
		Smog = 3,
		Foggy = 4,
		Overcast = 5,
		Rain = 6,
		Thunder = 7,
		Clearing = 8,
		Neutral = 9,
		Snow = 10,
		Blizzard = 11,
		Snowlight = 12,
		Xmas = 13,
		Halloween = 14
	}
	#endregion
}
namespace Rage
{
	#nullable enable

	#pragma warning disable CA1720

	using Rage.Native;

	public static class World
	{
		#region WeatherType Related Properties and Methods

		/// <summary>
		/// Gets or sets the world's currently active date.
		/// </summary>
		public static DateTime DateTime { get { throw null; } set { throw null; } }

		/// <summary>
		/// Gets or sets the world's currently active time.
		/// </summary>
		public static TimeSpan TimeOfDay { get { throw null; } set { throw null; } }

		/// <summary>
		/// Gets or sets whether or not the world's currently active time is frozen.
		/// </summary>
		public static bool IsTimeOfDayFrozen { get { throw null; } set { throw null; } }

		/// <summary>
		/// Gets or sets the world's currently active weather.
		/// </summary>
		/// <value><see cref="WeatherType"/> object</value>
		public static WeatherType Weather { get { throw null; } set { throw null; } }
		#endregion

		#region PathNodes Related Methods and Properties

		/// <summary>
		/// Sets whether or not all path nodes are loaded into memory.
		/// </summary>
		[Obsolete("Path nodes are now always loaded. This property will be removed soon; stop using it.", true)]
		public static bool KeepAllPathNodesInMemory { set { throw null; } }

		#endregion

		#region Capacity Related Properties

		/// <summary>
		/// Gets the maximum number of peds the world can hold.
		/// </summary>
		public static int PedCapacity { get { throw null; } }

		/// <summary>
		/// Gets the maximum number of vehicles the world can hold.
		/// </summary>
		public static int VehicleCapacity { get { throw null; } }

		/// <summary>
		/// Gets the maximum number of objects the world can hold.
		/// </summary>
		public static int ObjectCapacity { get { throw null; } }

		#endregion

		#region Environment Related Properties and Methods

		/// <summary>
		/// Gets or sets the intensity of the water puddles.
		/// </summary>
		public static float WaterPuddlesIntensity { get { throw null; } set { throw null; } }

		/// <summary>
		/// Gets the number of fires in the world.
		/// </summary>
		public static int NumberOfFires { get { throw null; } }

		/// <summary>
		/// Gets all fires in the world.
		/// </summary>
		public static Fire[] GetAllFires() { throw null; }

		#endregion

		#region PathNodes Related Methods

		/// <summary>
		/// Checks whether or not the specified path node ID is valid.
		/// </summary>
		/// <param name="pathNodeId">The path node ID to check.</param>
		/// <returns><see langword="true"/> if the nodeId is valid, otherwise <see langword="false"/>.</returns>
		public static bool IsPathNodeIdValid(uint pathNodeId) { throw null; }

		/// <summary>
		/// Gets every path node ID in the game - both loaded and not loaded.
		/// </summary>
		public static uint[] GetAllPathNodeIds() { throw null; }
		#endregion  

		/// <summary>
		/// Transitions the game's active weather to a different weather type over a specified duration.
		/// </summary>
		/// <param name="weatherType">The <see cref="WeatherType"/> to transition to.</param>
		/// <param name="duration">Time in seconds to perform the weather transition.</param>
		public static void TransitionToWeather(WeatherType weatherType, float duration) { throw null; }

		#region Entity Related Methods

		public static Entity GetClosestEntity(Entity[] entities, Vector3 position) { throw null; }
		public static Entity GetClosestEntity(Vector3 position, float radius, GetEntitiesFlags flags) { throw null; }
		public static Entity[] GetEntities(Vector3 position, float radius, GetEntitiesFlags flags) { throw null; }
		public static Entity[] GetEntities(GetEntitiesFlags flags) { throw null; }
		public static Entity[] GetAllEntities() { throw null; }
		public static IEnumerable<Ped> EnumeratePeds() { throw null; }
		public static IEnumerable<Vehicle> EnumerateVehicles() { throw null; }
		public static IEnumerable<Object> EnumerateObjects() { throw null; }
		public static Ped[] GetAllPeds() { throw null; }
		public static Vehicle[] GetAllVehicles() { throw null; }
		public static Object[] GetAllObjects() { throw null; }
		public static Weapon[] GetAllWeapons() { throw null; }
		public static Blip[] GetAllBlips() { throw null; }
		public static Group[] GetAllGroups() { throw null; }
		public static Blip GetWaypointBlip() { throw null; }
		public static EntityType GetEntityByHandle<EntityType>(PoolHandle handle) where EntityType : Entity { throw null; }
		public static Blip GetBlipByHandle(PoolHandle handle) { throw null; }
		public static Group GetGroupByHandle(PoolHandle handle) { throw null; }
		public static Entity UnsafeGetEntityByMemoryAddress(IntPtr memoryAddress) { throw null; }

		#endregion

		#region Map Related Methods

		public static void LoadNorthYankton() { throw null; }
		public static void UnloadNorthYankton() { throw null; }
		public static string GetStreetName(uint hash) { throw null; }
		public static string GetStreetName(Vector3 position) { throw null; }
		public static uint GetStreetHash(Vector3 position) { throw null; }

		#endregion

		#region Miscellaneous Methods

		public static void SpawnExplosion(Vector3 position, ExplosionType explosionType, float radius, bool audible, bool invisible, float cameraShakeAmount) { throw null; }
		public static void SpawnExplosion(Vector3 position, int explosionType, float radius, bool audible, bool invisible, float cameraShakeAmount) { throw null; }
		public static uint AddSpeedZone(Vector3 position, float radius, float maxSpeed) { throw null; }
		public static bool RemoveSpeedZone(uint speedZoneHandle) { throw null; }
		public static Vector2 ConvertWorldPositionToScreenPosition(Vector3 worldPosition) { throw null; }
		public static bool ConvertScreenPositionToTrace(Camera camera, Vector2 screenPosition, out Vector3 traceStartPosition, out Vector3 traceDirection) { throw null; }
		public static Vector3 GetRandomPositionOnStreet() { throw null; }
		public static Vector3 GetNextPositionOnStreet(Vector3 position) { throw null; }
		public static float? GetGroundZ(Vector3 position, bool treatWaterAsGround, bool anyMeans) { throw null; }

		#endregion

		#region Trace Related Methods

		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceLine(Vector3 start, Vector3 end, TraceFlags flags, Predicate<Entity> entityPredicate) { throw null; }

		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceLine(Vector3 start, Vector3 end, TraceFlags flags, params Entity[] entitiesToIgnore) { throw null; }

		[HandleProcessCorruptedStateExceptions]
		[Obsolete("Use TraceCapsule instead. Radius is ignored in this call!", true)]
		public static HitResult TraceLine(Vector3 start, Vector3 end, float radius, TraceFlags flags, Predicate<Entity> entityPredicate) { throw null; }

		[Obsolete("Use TraceCapsule instead.", true)]
		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceExtent(Vector3 start, Vector3 end, float radius, TraceFlags flags, Predicate<Entity> entityPredicate) { throw null; }

		[Obsolete("Use TraceCapsule instead.", true)]
		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceExtent(Vector3 start, Vector3 end, float radius, TraceFlags flags, params Entity[] entitiesToIgnore) { throw null; }

		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceCapsule(Vector3 start, Vector3 end, float radius, TraceFlags flags, Predicate<Entity> entityPredicate) { throw null; }

		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceCapsule(Vector3 start, Vector3 end, float radius, TraceFlags flags, params Entity[] entitiesToIgnore) { throw null; }

		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceBox(Vector3 position, Quaternion orientation, Vector3 size, TraceFlags flags, Entity entityToIgnore) { throw null; }

		#endregion

		#region World Management Methods

		public static void CleanWorld(bool livingPeds, bool deadPeds, bool livingVehicles, bool deadVehicles, bool persistentEntities, bool reloadWorld) { throw null; }
		public static void TeleportLocalPlayer(Vector3 position, bool toGround) { throw null; }

		#endregion
	}
}
