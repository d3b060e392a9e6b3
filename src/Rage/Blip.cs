namespace Rage
{
	using System;
	using System.Drawing;
	using System.Linq;

	/// <summary>
	/// Represents a spot entity in the world. This class cannot be inherited.
	/// </summary>
	[Serializable]
	public sealed class Blip : IHandleable, IAddressable, ISpatial, IDeletable
	{
		/// <summary>
		/// Creates a new instance of <see cref="Blip"/> from the specified <see cref="PoolHandle"/>.
		/// </summary>
		/// <param name="handle">The unique <see cref="PoolHandle"/> of the blip.</param>
		internal Blip(PoolHandle handle)
		{
			// Handle is set first because the pool registration below is keyed on it. The entity
			// constructor throws for null before a handle is taken, so nothing is registered for
			// it.
			Handle = handle;
			// Read once at construction and never refreshed.
			MemoryAddress = Native.Functions.GetEntityAddress(handle);
			(Color, Alpha, Scale, NumberLabel) = (Color.White, 1f, 1f, -1);
			// IsValid checks that the pool holds this exact instance under Handle. After Delete
			// removes the entry IsValid is false, while Equals, which compares handles only, can
			// still match.
			Game.EntityPoolProvider.Add(handle, this);
			// Blips made on a plugin's fiber go to that plugin's cleanup manager. With no current
			// fiber or plugin nothing is added.
			GameFiber.Current?.Plugin?.CleanupManager.Add(this);
		}

		/// <summary>
		/// Read only while no entity is bound. Entity is fixed at construction, so for entity blips
		/// a value set here is never used.
		/// </summary>
		private Vector3 _Position;

		/// <summary>
		/// Gets the radius of an area blip, 0 for others.
		/// </summary>
		internal float Radius { get; }

		/// <summary>
		/// Gets the game time until which this blip flashes, and the interval of its flashes.
		/// </summary>
		internal uint FlashesUntil { get; private set; }

		/// <summary>
		/// Flash stores this interval and sets FlashesUntil to game time plus duration.
		/// StopFlashing sets it to 0. Example: Flash(250, 3000) at 10000 ms flashes every 250 ms
		/// until 13000. In unchecked arithmetic a negative duration wraps to game time minus that
		/// many ms, modulo 2^32.
		/// </summary>
		internal int FlashInterval { get; private set; }

		/// <summary>
		/// Creates an area blip at the specified <see cref="Vector3"/> position with the specified radius.
		/// </summary>
		/// <param name="position">The <see cref="Vector3"/> where the blip will be.</param>
		/// <param name="radius">The <see cref="System.Single"/> representation of the size of the area blip radius.</param>
		public Blip(Vector3 position, float radius) : this(Game.EntityPoolProvider.NewHandle()) => (Position, Radius, Sprite) = (position, radius, BlipSprite.BigCircle);

		/// <summary>
		/// Creates a blip at the specified <see cref="Vector3"/> position.
		/// </summary>
		/// <param name="position">The <see cref="Vector3"/> where the blip will be.</param>
		public Blip(Vector3 position) : this(Game.EntityPoolProvider.NewHandle()) => (Position, Sprite) = (position, BlipSprite.Destination);

		/// <summary>
		/// Creates a blip at the specified <see cref="Entity"/> position.
		/// </summary>
		/// <param name="entity">The <see cref="Entity"/> to attach the blip to.</param>
		public Blip(Entity entity) : this(entity is null ? throw new ArgumentNullException(nameof(entity)) : Game.EntityPoolProvider.NewHandle()) => (Entity, Sprite) = (entity, BlipSprite.Destination);

		#region Properties

		/// <summary>
		/// Gets the unique <see cref="PoolHandle"/> of <see langword="this"/> object in the pool.
		/// </summary>
		public PoolHandle Handle
		{
			// Equality, IsValid and Delete all work through this handle.
			get; protected set;
		}
		/// <summary>
		/// Gets an unsigned integer containing the location of where the handle resides in memory.
		/// </summary>
		public nint MemoryAddress
		{
			// Read once from the handle at construction.
			get;
		}


		/// <summary>
		/// Gets or sets the name of this <see cref="Blip"/>.
		/// </summary>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the icon <see cref="BlipSprite"/> of the <see cref="Blip"/>.
		/// </summary>
		public BlipSprite Sprite
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Drawing.Color"/> of the blip.
		/// </summary>
		public Color Color
		{
			// White until set.
			get;
			set;
		}

		/// <summary>
		/// Sets the color of the blip route if this blip has another blip as a target route.
		/// </summary>
		public Color RouteColor
		{
			// Set by EnableRoute. DisableRoute leaves it unchanged.
			set;
			internal get;
		}

		/// <summary>
		/// Sets the friendly status of this blip (blue blip coloring).
		/// </summary>
		public bool IsFriendly
		{
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set;
			internal get;
		}

		/// <summary>
		/// Sets the route status of this blip (connects this blip to a destination objective).
		/// </summary>
		public bool IsRouteEnabled
		{
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set;
			internal get;
		}

		/// <summary>
		/// Gets or sets a <see cref="Rage.Vector3"/> containing the in-world position of this <see cref="Blip"/>.
		/// </summary>
		public Vector3 Position
		{
			// A bound blip follows its entity's current position rather than a stored one.
			get => Entity is Entity entity ? entity.Position : _Position;
			set => _Position = value;
		}

		/// <summary>
		/// Sets the angle of the blip on the map.
		/// </summary>
		public int Angle
		{
			set;
			internal get;
		}

		/// <summary>
		/// Sets the block layer order the blip is rendered in.
		/// </summary>
		public int Order
		{
			set;
			internal get;
		}

		/// <summary>
		/// Sets the scale of the blip.
		/// </summary>
		public float Scale
		{
			// Starts at 1.
			set;
			internal get;
		}

		/// <summary>
		/// Gets or sets the opacity of the blip on a scale between 0.0f and 1.0f.
		/// </summary>
		public float Alpha
		{
			// Starts at 1. The 0 to 1 range is not enforced.
			get;
			set;
		}

		/// <summary>
		/// Sets an arbitrary numeric value for the blip.
		/// </summary>
		public int NumberLabel
		{
			// -1 means no label, the value set by the constructor and by RemoveNumberLabel.
			set;
			internal get;
		}

		/// <summary>
		/// Gets the <see cref="Entity"/> bound to this <see cref="Blip"/>.
		/// </summary>
		public Entity Entity
		{
			// Set only by the entity constructor, and null for position blips.
			get;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Causes the blip to flash or pulse for the specified interval and duration.
		/// </summary>
		/// <param name="interval">The <see cref="int"/> representation of the flash interval in milliseconds.</param>
		/// <param name="duration">The <see cref="int"/> representation of the duration in milliseconds to flash the blip.</param>
		public void Flash(int interval, int duration) => (FlashInterval, FlashesUntil) = (interval, Game.GameTime + (uint)duration);

		/// <summary>
		/// Stops this <see cref="Blip"/> from flashing.
		/// </summary>
		public void StopFlashing() => FlashesUntil = 0;

		/// <summary>
		/// Enables routing to this <see cref="Blip"/> with the specified <see cref="System.Drawing.Color"/>.
		/// </summary>
		/// <param name="color">The <see cref="System.Drawing.Color"/> of the route.</param>
		public void EnableRoute(Color color) => (IsRouteEnabled, RouteColor) = (true, color);

		/// <summary>
		/// Disables routing to this <see cref="Blip"/>.
		/// </summary>
		public void DisableRoute() => IsRouteEnabled = false;

		/// <summary>
		/// Removes the numeric indicator from this <see cref="Blip"/>.
		/// </summary>
		public void RemoveNumberLabel() => NumberLabel = -1;

		/// <summary>
		/// Deletes <see langword="this"/> instance and removes it from the game.
		/// <para>If <see langword="this"/> object has been extracted automatically by the game, this method will not remove it.</para>
		/// </summary>
		public void Delete() => Game.EntityPoolProvider.Remove(Handle);

		/// <summary>
		/// Gets the distance between the position of this <see cref="Blip"/> and the specified
		/// <see cref="Vector3"/> position.
		/// </summary>
		/// <param name="position">The <see cref="Vector3"/> to which the distance is measured.</param>
		/// <returns>
		/// A <see cref="float"/> containing the distance between this <see cref="Blip"/>
		/// and the specified position.
		/// </returns>
		public float DistanceTo(Vector3 position) => Vector3.Distance(Position, position);

		/// <summary>
		/// Gets the distance between the position of this <see cref="Blip"/> and the specified
		/// <see cref="ISpatial"/> object.
		/// </summary>
		/// <param name="spatialObject">The <see cref="ISpatial"/> object to which the distance is measured.</param>
		/// <returns>
		/// A <see cref="float"/> containing the distance between this <see cref="Blip"/>
		/// and the specified <see cref="ISpatial"/> object.
		/// </returns>
		public float DistanceTo(ISpatial spatialObject) => DistanceTo(spatialObject.Position);

		/// <summary>
		/// Gets the distance between the position of this <see cref="Blip"/> and the specified
		/// <see cref="Vector3"/> position, ignoring the Z-axes of both positions.
		/// </summary>
		/// <param name="position">The <see cref="Vector3"/> to which the 2D distance is measured.</param>
		/// <returns>
		/// A <see cref="float"/> containing the 2D distance between this <see cref="Blip"/>
		/// and the specified position, ignoring the elevation of both positions.
		/// </returns>
		public float DistanceTo2D(Vector3 position) => Vector3.Distance2D(Position, position);

		/// <summary>
		/// Gets the distance between the position of this <see cref="Blip"/> and the specified
		/// <see cref="ISpatial"/> object, ignoring the Z-axes of both positions.
		/// </summary>
		/// <param name="spatialObject">The <see cref="ISpatial"/> object to which the 2D distance is measured.</param>
		/// <returns>
		/// A <see cref="float"/> containing the 2D distance between this <see cref="Blip"/>
		/// and the specified <see cref="ISpatial"/> object, ignoring the elevation of both positions.
		/// </returns>
		public float DistanceTo2D(ISpatial spatialObject) => DistanceTo2D(spatialObject.Position);

		/// <summary>
		/// Gets the travel distance between the position of this <see cref="Blip"/> and the
		/// specified <see cref="Vector3"/> position.
		/// </summary>
		/// <param name="position">The <see cref="Vector3"/> to which the travel distance is measured.</param>
		/// <returns>
		/// A <see cref="float"/> containing the travel distance between this <see cref="Blip"/> and
		/// the specified position.
		/// </returns>
		public float TravelDistanceTo(Vector3 position) => DistanceTo(position);

		/// <summary>
		/// Gets the travel distance between the position of this <see cref="Blip"/> and the
		/// specified <see cref="ISpatial"/> object.
		/// </summary>
		/// <param name="spatialObject">The <see cref="ISpatial"/> object to which the travel distance is measured.</param>
		/// <returns>
		/// A <see cref="float"/> containing the travel distance between this <see cref="Blip"/> and
		/// the specified <see cref="ISpatial"/> object.
		/// </returns>
		public float TravelDistanceTo(ISpatial spatialObject) => DistanceTo(spatialObject);

		/// <summary>
		/// Determines whether the specified <see cref="Rage.IHandleable"/>, is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="Rage.IHandleable"/> to compare with this instance.</param>
		/// <returns><see langword="true"/> if the value of <paramref name="obj"/> is equal to the value of this instance; otherwise, <see langword="false"/>.</returns>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Equals(IHandleable obj) => obj is Blip blip && Equals(blip);

		/// <summary>
		/// Determines whether the specified <see cref="Rage.Blip"/>, is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="Rage.Blip"/> to compare with this instance.</param>
		/// <returns><see langword="true"/> if the value of <paramref name="obj"/> is equal to the value of this instance; otherwise, <see langword="false"/>.</returns>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Equals(Blip obj) => obj is not null && obj.Handle == Handle;

		/// <summary>
		/// Overrides the base class Equals method with an optimized comparison method for speed.
		/// Also disallows comparing blips against other <see cref="Entity"/> types that may share the same handle value in the game pool.
		/// </summary>
		/// <param name="left">The left local <see cref="Rage.Blip"/>.</param>
		/// <param name="right">The right local <see cref="Rage.Blip"/>.</param>
		/// <returns><see langword="true"/> if the values are equal.</returns>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(Blip left, Blip right) => left is null ? right is null : left.Equals(right);

		/// <summary>
		/// Overrides the base class Equals method with an optimized comparison method for speed.
		/// Also disallows comparing blips against other <see cref="Entity"/> types that may share the same handle value in the game pool.
		/// </summary>
		/// <param name="left">The left local <see cref="Rage.Blip"/>.</param>
		/// <param name="right">The right local <see cref="Rage.Blip"/>.</param>
		/// <returns><see langword="true"/> if the values are not equal.</returns>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(Blip left, Blip right) => !(left == right);
		#endregion

		/// <summary>
		/// Determines whether the <see cref="Rage.Blip"/> exists in the game.
		/// </summary>
		///<remarks>
		/// Objects acquired via a script function are automatically removed from the script pool. This method can be used to verify the existence of objects created in curtain scenarios.
		/// </remarks>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool IsValid() => Game.EntityPoolProvider.Get(Handle) == (object)this;

		///<summary>Alias method for <see cref="Rage.Blip.IsValid()"/>.</summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static implicit operator bool(Blip value) => value.Exists();
	}
}
