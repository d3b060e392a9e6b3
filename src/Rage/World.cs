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
	using System.Linq;
	using GTA5;

	public static class World
	{
		/// <summary>
		/// The world clock runs 30 times faster than game time and counts from this date while
		/// _DateTimeSetAt is 0. For example, 2000 ms of game time move it on by 60 s.
		/// </summary>
		private static DateTime _DateTime = new DateTime(2013, 9, 17, 12, 0, 0);
		/// <summary>
		/// _DateTimeSetAt and _WeatherChangesAt are Game.GameTime values in milliseconds.
		/// _LastSpeedZone is the last handle given out, so the first handle is 1 and 0 is never
		/// one.
		/// </summary>
		private static uint _DateTimeSetAt, _WeatherChangesAt, _LastSpeedZone;
		/// <summary>
		/// Changing this re-bases _DateTime on the current time first. Freezing therefore keeps the
		/// time it had, and unfreezing resumes from there instead of jumping ahead.
		/// </summary>
		private static bool _TimeFrozen;
		/// <summary>
		/// Weather reads _Weather before _WeatherChangesAt and _NextWeather from then on, and the
		/// switch is whole, not blended. A 5 s transition started at game time 1000 switches at
		/// 6000. Setting Weather writes both fields, so it applies at once.
		/// </summary>
		private static WeatherType _Weather, _NextWeather;
		/// <summary>
		/// Keyed by the handle AddSpeedZone returns. The lock on this dictionary also guards
		/// _LastSpeedZone.
		/// </summary>
		private static readonly Dictionary<uint, (Vector3 Position, float Radius, float MaxSpeed)> SpeedZones = new Dictionary<uint, (Vector3, float, float)>();
		private static readonly Random Random = new Random();

		/// <summary>
		/// Projects a world position to the screen by the rendering camera, or by a view from 50 m above the local player, north up, when no script camera renders.
		/// </summary>
		/// <param name="worldPosition">The position in the world.</param>
		/// <param name="screen">The position on the screen, in pixels.</param>
		/// <param name="pixelsPerMeter">How many pixels a meter across the view is at that depth.</param>
		/// <returns><see langword="false"/> when the position is behind the camera.</returns>
		internal static bool Project(Vector3 worldPosition, out Vector2 screen, out float pixelsPerMeter)
		{
			Vector3 eye = View(Camera.RenderingCamera, out Quaternion view, out float pixelsPerMeterAtOneMeter);
			Vector3 offset = worldPosition - eye;
			// Depth is the distance along the view's forward (local Y) axis. It is not the
			// straight-line distance.
			float depth = Vector3.Dot(offset, view.Rotate(new Vector3(0f, 1f, 0f)));
			// Behind the camera the scale is 0, so such a point lands on the screen centre.
			pixelsPerMeter = depth > 0f ? pixelsPerMeterAtOneMeter / depth : 0f;
			// Screen Y grows downward, so the view's up component is subtracted.
			screen = new Vector2(Game.Resolution.Width / 2f + Vector3.Dot(offset, view.Rotate(new Vector3(1f, 0f, 0f))) * pixelsPerMeter, Game.Resolution.Height / 2f - Vector3.Dot(offset, view.Rotate(new Vector3(0f, 0f, 1f))) * pixelsPerMeter);
			return depth > 0f;
		}

		/// <summary>
		/// Gets a camera's view, or the view from 50 m above the local player, north up, for none: its eye, its orientation and
		/// how many pixels a meter across the view is at a depth of one meter.
		/// </summary>
		private static Vector3 View(Camera? camera, out Quaternion view, out float pixelsPerMeterAtOneMeter)
		{
			// With no camera, pitch -90 looks straight down from the eye above the player.
			view = (camera?.Rotation ?? new Rotator(-90f, 0f, 0f)).ToQuaternion();
			// FOV is taken as the vertical angle in degrees; PI / 360 both converts it to radians
			// and halves it. At 60° on a 720-pixel-high screen this gives 360 / tan 30° ≈ 623.5 px
			// per meter at 1 m, or about 62 px at 10 m.
			pixelsPerMeterAtOneMeter = Game.Resolution.Height / 2f / (float)Math.Tan((camera?.FOV ?? 60f) * Math.PI / 360.0);
			return camera?.Position ?? Game.LocalPlayer.Character.Position + new Vector3(0f, 0f, 50f);
		}

		/// <summary>
		/// The fires that burn in the world.
		/// </summary>
		internal static readonly List<Fire> Fires = new List<Fire>();

		/// <summary>
		/// Sets an entity on fire, or puts out the fires on it.
		/// </summary>
		internal static void SetOnFire(Entity entity, bool onFire)
		{
			// GetAllFires prunes and copies the list under the same lock.
			lock (Fires)
			{
				// Putting out removes every fire on the entity. Setting on fire adds one only if
				// the entity has none, so each entity keeps at most one fire.
				if (!onFire) Fires.RemoveAll(fire => fire.ParentEntity == entity);
				else if (!Fires.Exists(fire => fire.ParentEntity == entity)) Fires.Add(new Fire(Fires.Count) { ParentEntity = entity, DesiredBurnDuration = 30f, SpreadRadius = 1f });
			}
		}

		/// <summary>
		/// Determines whether an entity is of the kinds that <paramref name="flags"/> consider and not of those it excludes.
		/// </summary>
		private static bool Matches(Entity entity, GetEntitiesFlags flags)
		{
			// A combined flag matches when any of its bits is set.
			bool Has(GetEntitiesFlags flag) => (flags & flag) != 0;
			Model model = entity.Model;
			Ped player = Game.LocalPlayer.Character;

			switch (entity)
			{
				case Ped ped:
					// Animal models are counted only under ConsiderAnimalPeds, and every other ped
					// only under ConsiderHumanPeds.
					return (model.Has("animal") ? Has(GetEntitiesFlags.ConsiderAnimalPeds) : Has(GetEntitiesFlags.ConsiderHumanPeds))
						&& !(Has(GetEntitiesFlags.ExcludePoliceOfficers) && model.Has("police")) && !(Has(GetEntitiesFlags.ExcludePlayerPed) && ped == player);
				case Vehicle vehicle:
					// The position in this array is the bit of GetEntitiesFlags each kind needs:
					// "car" is bit 0 and "quad" is bit 7. Reordering it changes which flag selects
					// which kind.
					string[] kinds = { "car", "bike", "boat", "plane", "heli", "train", "bicycle", "quad" };
					// This scans every ped once for each vehicle tested.
					bool occupied = Array.Exists(GetAllPeds(), ped => ped.CurrentVehicle == vehicle);
					return Array.Exists(kinds, kind => model.Has(kind) && Has((GetEntitiesFlags)(1ul << Array.IndexOf(kinds, kind))))
						&& !(Has(GetEntitiesFlags.ExcludeOccupiedVehicles) && occupied) && !(Has(GetEntitiesFlags.ExcludeEmptyVehicles) && !occupied)
						&& !(Has(GetEntitiesFlags.ExcludePlayerVehicleIfDriver) && player.CurrentVehicle == vehicle && player.SeatIndex == -1)
						&& !(Has(GetEntitiesFlags.ExcludePlayerVehicleIfPassenger) && player.CurrentVehicle == vehicle && player.SeatIndex != -1)
						&& !(Has(GetEntitiesFlags.ExcludePoliceCars) && model.Has("police")) && !(Has(GetEntitiesFlags.ExcludeAmbulances) && model.Has("ambulance"))
						&& !(Has(GetEntitiesFlags.ExcludeFiretrucks) && model.Has("firetruck"));
				// Anything that is neither a ped nor a vehicle counts as an object.
				default:
					return Has(GetEntitiesFlags.ConsiderAllObjects);
			}
		}

		/// <summary>
		/// An entity with collision off is never hit. Peds are hit under either the peds or the
		/// ragdolls flag.
		/// </summary>
		private static bool Intersects(Entity entity, TraceFlags flags) => entity.IsCollisionEnabled &&
			(flags & (entity is Ped ? TraceFlags.IntersectPeds | TraceFlags.IntersectRagdolls : entity is Vehicle ? TraceFlags.IntersectVehicles : TraceFlags.IntersectObjects)) != 0;

		private static MaterialHash MaterialOf(Entity entity) => entity is Ped ? MaterialHash.Flesh : entity is Vehicle ? MaterialHash.CarMetal : MaterialHash.Concrete;

		/// <summary>
		/// Sweeps a sphere of <paramref name="radius"/> (a point for 0) from start to end against the ground at Z = 0 and the entities' boxes; the first hit wins.
		/// </summary>
		private static HitResult Trace(Vector3 start, Vector3 end, float radius, TraceFlags flags, Predicate<Entity>? entityPredicate)
		{
			Vector3 direction = end - start;
			float nearest = float.MaxValue;
			HitResult result = default;

			// The ground is the plane Z = 0. A sphere of radius r touches it when its centre
			// reaches Z = r. For start Z 10, end Z 0 and r 1, t = (1 − 10) / −10 = 0.9. A level
			// sweep (direction.Z 0) or one already below r never hits the ground.
			if ((flags & TraceFlags.IntersectWorld) != 0 && direction.Z != 0f)
			{
				float t = (radius - start.Z) / direction.Z;
				// The hit point is lowered by the radius, so it lies on the ground rather than at
				// the sphere's centre.
				if (t >= 0f && t <= 1f) (nearest, result) = (t, new HitResult(true, start + direction * t - new Vector3(0f, 0f, radius), new Vector3(0f, 0f, 1f), (uint)MaterialHash.Tarmac, 0));
			}

			foreach (Entity entity in GetAllEntities())
			{
				// A null predicate accepts every entity.
				if (!Intersects(entity, flags) || !(entityPredicate?.Invoke(entity) ?? true)) continue;

				// In the entity's axes, against its box grown by the radius: the slab test.
				Vector3 a = entity.WorldToLocal(start), b = entity.WorldToLocal(end);
				// Growing each half-extent by the radius treats the box's rounded edges as square
				// corners.
				float[] from = { a.X, a.Y, a.Z }, to = { b.X, b.Y, b.Z }, half = { entity.Width / 2f + radius, entity.Length / 2f + radius, entity.Height / 2f + radius };
				// enter and exit are fractions of the segment from start (0) to end (1).
				float enter = 0f, exit = 1f;
				int axis = 0;
				// The loop stops early once the interval is empty.
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					float d = to[i] - from[i];
					// A segment parallel to a slab and outside it can never enter; exit -1 makes
					// enter > exit.
					if (Math.Abs(d) < 1e-6f) { if (Math.Abs(from[i]) > half[i]) exit = -1f; continue; }
					float t1 = (-half[i] - from[i]) / d, t2 = (half[i] - from[i]) / d;
					// The sign of axis records the face entered through: moving in +i enters the
					// −i face. axis stays 0 when the start is already inside the box.
					if (Math.Min(t1, t2) > enter) (enter, axis) = (Math.Min(t1, t2), d > 0f ? -(i + 1) : i + 1);
					exit = Math.Min(exit, Math.Max(t1, t2));
				}

				// A later candidate replaces the result only if it is strictly nearer, so the
				// first hit found wins ties. Entities are measured against the ground too.
				if (enter > exit || enter >= nearest) continue;
				// These axes follow Width, Length and Height in order, matching X, Y and Z above.
				Vector3[] axes = { entity.RightVector, entity.ForwardVector, entity.UpVector };
				// Starting inside a box gives a normal that points back along the sweep.
				Vector3 normal = axis == 0 ? -direction.ToNormalized() : axes[Math.Abs(axis) - 1] * Math.Sign(axis);
				(nearest, result) = (enter, new HitResult(true, start + direction * enter, normal, (uint)MaterialOf(entity), entity.Handle));
			}

			return result;
		}

		#region WeatherType Related Properties and Methods

		/// <summary>
		/// Gets or sets the world's currently active date.
		/// </summary>
		public static DateTime DateTime { get => _TimeFrozen ? _DateTime : _DateTime.AddMilliseconds((Game.GameTime - _DateTimeSetAt) * 30.0); set => (_DateTime, _DateTimeSetAt) = (value, Game.GameTime); }

		/// <summary>
		/// Gets or sets the world's currently active time.
		/// </summary>
		public static TimeSpan TimeOfDay { get => DateTime.TimeOfDay; set => DateTime = DateTime.Date + value; }

		/// <summary>
		/// Gets or sets whether or not the world's currently active time is frozen.
		/// </summary>
		public static bool IsTimeOfDayFrozen { get => _TimeFrozen; set => (DateTime, _TimeFrozen) = (DateTime, value); }

		/// <summary>
		/// Gets or sets the world's currently active weather.
		/// </summary>
		/// <value><see cref="WeatherType"/> object</value>
		public static WeatherType Weather { get => Game.GameTime >= _WeatherChangesAt ? _NextWeather : _Weather; set => _Weather = _NextWeather = value; }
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
		public static int PedCapacity => ModelList.PedCapacity;

		/// <summary>
		/// Gets the maximum number of vehicles the world can hold.
		/// </summary>
		public static int VehicleCapacity => ModelList.VehicleCapacity;

		/// <summary>
		/// Gets the maximum number of objects the world can hold.
		/// </summary>
		public static int ObjectCapacity => ModelList.ObjectCapacity;

		#endregion

		#region Environment Related Properties and Methods

		/// <summary>
		/// Gets or sets the intensity of the water puddles.
		/// </summary>
		public static float WaterPuddlesIntensity { get; set; }

		/// <summary>
		/// Gets the number of fires in the world.
		/// </summary>
		public static int NumberOfFires => GetAllFires().Length;

		/// <summary>
		/// Gets all fires in the world.
		/// </summary>
		public static Fire[] GetAllFires() { lock (Fires) { Fires.RemoveAll(fire => !fire.IsValid()); return Fires.ToArray(); } }

		#endregion

		#region PathNodes Related Methods

		/// <summary>
		/// Checks whether or not the specified path node ID is valid.
		/// </summary>
		/// <param name="pathNodeId">The path node ID to check.</param>
		/// <returns><see langword="true"/> if the nodeId is valid, otherwise <see langword="false"/>.</returns>
		public static bool IsPathNodeIdValid(uint pathNodeId) => false;

		/// <summary>
		/// Gets every path node ID in the game - both loaded and not loaded.
		/// </summary>
		public static uint[] GetAllPathNodeIds() => new uint[0];
		#endregion  

		/// <summary>
		/// Transitions the game's active weather to a different weather type over a specified duration.
		/// </summary>
		/// <param name="weatherType">The <see cref="WeatherType"/> to transition to.</param>
		/// <param name="duration">Time in seconds to perform the weather transition.</param>
		public static void TransitionToWeather(WeatherType weatherType, float duration) => (_Weather, _NextWeather, _WeatherChangesAt) = (Weather, weatherType, Game.GameTime + (uint)(duration * 1000f));

		#region Entity Related Methods

		/// <summary>
		/// An empty array gives null. OrderBy is stable, so among equal distances the first entity
		/// in the array wins.
		/// </summary>
		public static Entity? GetClosestEntity(Entity[] entities, Vector3 position) => entities.OrderBy(entity => entity.DistanceTo(position)).FirstOrDefault();
		public static Entity? GetClosestEntity(Vector3 position, float radius, GetEntitiesFlags flags) => GetClosestEntity(GetEntities(position, radius, flags), position);
		/// <summary>
		/// The radius is inclusive.
		/// </summary>
		public static Entity[] GetEntities(Vector3 position, float radius, GetEntitiesFlags flags) => Array.FindAll(GetEntities(flags), entity => entity.DistanceTo(position) <= radius);
		public static Entity[] GetEntities(GetEntitiesFlags flags) => Array.FindAll(GetAllEntities(), entity => Matches(entity, flags));
		/// <summary>
		/// Weapons, blips and groups in the pool are left out.
		/// </summary>
		public static Entity[] GetAllEntities() => Game.EntityPoolProvider.GetAll<Entity>().Where(entity => entity is Ped || entity is Vehicle || entity is Object).ToArray();
		public static IEnumerable<Ped> EnumeratePeds() => new PedPoolEnumerator(0);
		public static IEnumerable<Vehicle> EnumerateVehicles() => new VehiclePoolEnumerator(0);
		public static IEnumerable<Object> EnumerateObjects() => GetAllObjects();
		public static Ped[] GetAllPeds() => Game.EntityPoolProvider.GetAll<Ped>();
		public static Vehicle[] GetAllVehicles() => Game.EntityPoolProvider.GetAll<Vehicle>();
		public static Object[] GetAllObjects() => Game.EntityPoolProvider.GetAll<Object>();
		public static Weapon[] GetAllWeapons() => Game.EntityPoolProvider.GetAll<Weapon>();
		public static Blip[] GetAllBlips() => Game.EntityPoolProvider.GetAll<Blip>();
		public static Group[] GetAllGroups() => Game.EntityPoolProvider.GetAll<Group>();
		public static Blip? GetWaypointBlip() => Array.Find(GetAllBlips(), blip => blip.Sprite == BlipSprite.Waypoint);
		/// <summary>
		/// A handle of another type gives null rather than an exception.
		/// </summary>
		public static EntityType? GetEntityByHandle<EntityType>(PoolHandle handle) where EntityType : Entity => Game.EntityPoolProvider.Get(handle) as EntityType;
		public static Blip? GetBlipByHandle(PoolHandle handle) => Game.EntityPoolProvider.Get(handle) as Blip;
		public static Group? GetGroupByHandle(PoolHandle handle) => Game.EntityPoolProvider.Get(handle) as Group;
		public static Entity? UnsafeGetEntityByMemoryAddress(IntPtr memoryAddress) => Array.Find(GetAllEntities(), entity => entity.MemoryAddress == memoryAddress);

		#endregion

		#region Map Related Methods

		public static void LoadNorthYankton() => GameData.IsNorthYanktonLoaded = true;
		public static void UnloadNorthYankton() => GameData.IsNorthYanktonLoaded = false;
		public static string GetStreetName(uint hash) => Array.Find(ModelList.Streets, street => Game.GetHashKey(street.Name) == hash).Name ?? string.Empty;
		public static string GetStreetName(Vector3 position) => GetStreetName(GetStreetHash(position));
		/// <summary>
		/// Area holds min X, min Y, max X and max Y, with inclusive bounds. Where areas overlap,
		/// the first street in the list wins.
		/// </summary>
		public static uint GetStreetHash(Vector3 position) => Array.Find(ModelList.Streets, street => street.Area[0] <= position.X && position.X <= street.Area[2] && street.Area[1] <= position.Y && position.Y <= street.Area[3]).Name is string name ? Game.GetHashKey(name) : 0u;

		#endregion

		#region Miscellaneous Methods

		public static void SpawnExplosion(Vector3 position, ExplosionType explosionType, float radius, bool audible, bool invisible, float cameraShakeAmount) => SpawnExplosion(position, (int)explosionType, radius, audible, invisible, cameraShakeAmount);
		public static void SpawnExplosion(Vector3 position, int explosionType, float radius, bool audible, bool invisible, float cameraShakeAmount) => SpawnExplosion(position, radius, null);

		/// <summary>
		/// Spawns an explosion that an entity, if any, is behind: each entity within the radius but that one has been damaged by it.
		/// </summary>
		internal static void SpawnExplosion(Vector3 position, float radius, Entity culprit)
		{
			// Each entity within the radius loses health, all of it within half the radius, and catches fire unless it is proof.
			foreach (Entity entity in GetEntities(position, radius, GetEntitiesFlags.ConsiderAllPeds | GetEntitiesFlags.ConsiderAllVehicles | GetEntitiesFlags.ConsiderAllObjects))
			{
				// A proof entity is skipped entirely: no damage, fire, hurt or blame.
				if (entity.IsInvincible || !entity.CanBeDamaged || entity.IsExplosionProof) continue;
				// Damage falls linearly from twice MaxHealth at the centre to 0 at the edge, so
				// anything within half the radius loses all its health. For MaxHealth 200 at 3 m
				// of a 4 m radius, 200 × 2 × 0.25 = 100. The 0.01 floor avoids dividing by a zero
				// radius. Health never goes below 0.
				entity.Health = Math.Max(0, entity.Health - (int)(entity.MaxHealth * 2f * (1f - entity.DistanceTo(position) / Math.Max(radius, 0.01f))));
				if (!entity.IsFireProof) entity.IsOnFire = true;
				(entity as Ped)?.HurtAt(position);
				// With no culprit nothing is blamed, and the culprit never blames itself.
				if (culprit != null && entity != culprit) entity.DamagedBy(culprit);
			}
		}
		/// <summary>
		/// Handles only grow, so a removed handle is not given out again until the uint wraps.
		/// </summary>
		public static uint AddSpeedZone(Vector3 position, float radius, float maxSpeed) { lock (SpeedZones) { SpeedZones[++_LastSpeedZone] = (position, radius, maxSpeed); return _LastSpeedZone; } }
		/// <summary>
		/// This is false for an unknown or already removed handle.
		/// </summary>
		public static bool RemoveSpeedZone(uint speedZoneHandle) { lock (SpeedZones) return SpeedZones.Remove(speedZoneHandle); }
		/// <summary>
		/// A point behind the camera gives (0, 0).
		/// </summary>
		public static Vector2 ConvertWorldPositionToScreenPosition(Vector3 worldPosition) => Project(worldPosition, out Vector2 screen, out _) ? screen : new Vector2();
		public static bool ConvertScreenPositionToTrace(Camera camera, Vector2 screenPosition, out Vector3 traceStartPosition, out Vector3 traceDirection)
		{
			// Project inverted: the ray from the camera's eye through that point of the screen, or from the view above the player for none.
			traceStartPosition = View(camera, out Quaternion view, out float pixelsPerMeterAtOneMeter);
			// This is Project reversed: dividing the pixel offset by the scale at 1 m gives the
			// ray's point at depth 1. The screen centre maps to straight forward.
			traceDirection = view.Rotate(new Vector3((screenPosition.X - Game.Resolution.Width / 2f) / pixelsPerMeterAtOneMeter, 1f, (Game.Resolution.Height / 2f - screenPosition.Y) / pixelsPerMeterAtOneMeter)).ToNormalized();
			// The outputs are filled even when this returns false for a camera that is no longer
			// valid.
			return camera is null || camera.IsValid();
		}
		/// <summary>
		/// The point is uniform within a random street's area, with Z always 0. An empty street
		/// list throws.
		/// </summary>
		public static Vector3 GetRandomPositionOnStreet() { float[] area = ModelList.Streets[Random.Next(ModelList.Streets.Length)].Area; return new Vector3(area[0] + (float)Random.NextDouble() * (area[2] - area[0]), area[1] + (float)Random.NextDouble() * (area[3] - area[1]), 0f); }
		/// <summary>
		/// Each street's area clamps the position, and the nearest clamped point wins. A position
		/// inside a street comes back unchanged but with Z 0.
		/// </summary>
		public static Vector3 GetNextPositionOnStreet(Vector3 position) => ModelList.Streets.Select(street => new Vector3(Math.Max(street.Area[0], Math.Min(street.Area[2], position.X)), Math.Max(street.Area[1], Math.Min(street.Area[3], position.Y)), 0f)).OrderBy(point => Vector3.Distance(point, position)).First();
		public static float? GetGroundZ(Vector3 position, bool treatWaterAsGround, bool anyMeans) => 0f;

		#endregion

		#region Trace Related Methods

		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceLine(Vector3 start, Vector3 end, TraceFlags flags, Predicate<Entity> entityPredicate) => Trace(start, end, 0f, flags, entityPredicate);

		/// <summary>
		/// Radius 0 makes this a point trace that skips the listed entities.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceLine(Vector3 start, Vector3 end, TraceFlags flags, params Entity[] entitiesToIgnore) => TraceCapsule(start, end, 0f, flags, entitiesToIgnore);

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
		public static HitResult TraceCapsule(Vector3 start, Vector3 end, float radius, TraceFlags flags, Predicate<Entity> entityPredicate) => Trace(start, end, radius, flags, entityPredicate);

		/// <summary>
		/// Listed entities are compared with ==.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceCapsule(Vector3 start, Vector3 end, float radius, TraceFlags flags, params Entity[] entitiesToIgnore) => Trace(start, end, radius, flags, entity => !Array.Exists(entitiesToIgnore, ignored => ignored == entity));

		[HandleProcessCorruptedStateExceptions]
		public static HitResult TraceBox(Vector3 position, Quaternion orientation, Vector3 size, TraceFlags flags, Entity entityToIgnore)
		{
			// An entity hits when its bounding sphere reaches into the box; the ground when the box reaches below Z = 0.
			var inverse = new Quaternion(-orientation.X, -orientation.Y, -orientation.Z, orientation.W);
			foreach (Entity entity in GetAllEntities())
			{
				Vector3 local = inverse.Rotate(entity.Position - position);
				// Half the diagonal of the entity's box, the radius of its bounding sphere. For 2
				// × 4 × 1.5 that is √22.25 / 2 ≈ 2.36.
				float reach = new Vector3(entity.Width, entity.Length, entity.Height).Length() / 2f;
				// The box is grown by the reach on each axis, and the first entity in pool order
				// wins, not the nearest. The hit reports the entity's position, with a normal
				// toward the box centre.
				if (entity != entityToIgnore && Intersects(entity, flags) && Math.Abs(local.X) <= size.X / 2f + reach && Math.Abs(local.Y) <= size.Y / 2f + reach && Math.Abs(local.Z) <= size.Z / 2f + reach)
					return new HitResult(true, entity.Position, (position - entity.Position).ToNormalized(), (uint)MaterialOf(entity), entity.Handle);
			}

			// This uses half the box's diagonal whatever its orientation.
			bool ground = (flags & TraceFlags.IntersectWorld) != 0 && position.Z - new Vector3(size.X, size.Y, size.Z).Length() / 2f <= 0f;
			return ground ? new HitResult(true, new Vector3(position.X, position.Y, 0f), new Vector3(0f, 0f, 1f), (uint)MaterialHash.Tarmac, 0) : default;
		}

		#endregion

		#region World Management Methods

		public static void CleanWorld(bool livingPeds, bool deadPeds, bool livingVehicles, bool deadVehicles, bool persistentEntities, bool reloadWorld)
		{
			foreach (Entity entity in GetAllEntities())
			{
				// The local player's own ped is always kept. Persistent entities are kept unless
				// persistentEntities is set.
				if (entity == Game.LocalPlayer.Character || (entity.IsPersistent && !persistentEntities)) continue;
				// Only peds and vehicles are deleted; objects always fall to false.
				if (entity is Ped ? (entity.IsDead ? deadPeds : livingPeds) : entity is Vehicle && (entity.IsDead ? deadVehicles : livingVehicles)) entity.Delete();
			}
		}
		/// <summary>
		/// A player in a vehicle moves with it rather than out of it. When GetGroundZ gives null,
		/// the given Z is kept.
		/// </summary>
		public static void TeleportLocalPlayer(Vector3 position, bool toGround) => ((Entity?)Game.LocalPlayer.Character.CurrentVehicle ?? Game.LocalPlayer.Character).Position = toGround ? new Vector3(position.X, position.Y, GetGroundZ(position, false, true) ?? position.Z) : position;

		#endregion
	}
}
