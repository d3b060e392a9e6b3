/*
 * Models a game vehicle and its parts as in-memory state. Vehicle keeps health, lights, siren,
 * alarm, locks, towing and trailer links, and hands out door, window and wheel objects that it
 * creates on first request and caches by index, so state set through them persists and Repair can
 * reset it. Occupancy is not stored: each read scans every ped in the world for ones whose current
 * vehicle is this one. Most type checks ask the model's Has test for a name, and seat, door,
 * window and wheel counts are derived from those checks and the model's seat count. VehicleModder
 * reads and writes its mod indices and counts by reflection on property names, so its property
 * names and its count table must line up.
 */
using Rage.Native;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace Rage
{
 /// <summary>
 /// Every public constructor ends in the one taking a model, position and heading. Overloads
 /// without a heading take the local player character's heading, those without a position take its
 /// position, and those without a model get one from DefaultModel or PickModel, each given
 /// IsVehicleModel as the filter.
 /// </summary>
 [Serializable]
 public class Vehicle : Entity
 {
  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class at the specified position.
  /// </summary>
  /// <param name="model"></param>
  /// <param name="position"></param>
  /// <param name="heading"></param>
  /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is null.</exception>
  /// <exception cref="System.InvalidOperationException">The script tried to create a vehicle in an invalid way. (no collision loaded at <paramref name="position"/> for example)</exception>
  public Vehicle(Model model, Vector3 position, float heading)
  {
   // Placement comes first; the lines below read Handle, Model and HandlingData of the placed
   // vehicle and then set health to 1000 of 1000, engine and tank health to 1000, fuel to 65, and
   // turn on drivability and tyre bursts.
   Place(model, position, heading, IsVehicleModel);
   (MaxHealth, Health, EngineHealth, FuelTankHealth, FuelLevel, IsDriveable, CanTiresBurst) = (1000, 1000, 1000f, 1000f, 65f, true, true);
   // The plate depends on the handle value alone: for a handle of 1234 the first part is 1234 %
   // 100 = 34 and the last is 1234 * 7919 % 1000 = 9772046 % 1000 = 46, padded to three digits,
   // giving 34RPH046.
   LicensePlate = $"{Handle.Value % 100:D2}RPH{Handle.Value * 7919 % 1000:D3}";
   (NumberOfGears, DriveForce, TopSpeed) = ((byte)HandlingData.InitialDriveGears, HandlingData.InitialDriveForce, Model.Info.TopSpeed);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class at the specified position with the same heading as the player.
  /// </summary>
  /// <param name="model"></param>
  /// <param name="position"></param>
  /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is null.</exception>
  /// <exception cref="System.InvalidOperationException">The script tried to create a vehicle in an invalid way. (no collision loaded at <paramref name="position"/> for example)</exception>
  public Vehicle(Model model, Vector3 position) : this(model, position, Game.LocalPlayer.Character.Heading) { }

  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class at the specified position.
  /// </summary>
  /// <param name="position"></param>
  /// <param name="heading"></param>
  /// <exception cref="System.InvalidOperationException">The script tried to create a vehicle in an invalid way. (no collision loaded at <paramref name="position"/> for example)</exception>
  public Vehicle(Vector3 position, float heading) : this(DefaultModel(plugin => plugin.DefaultVehicleType, IsVehicleModel), position, heading) { }

  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class at the specified position with the same heading as the player.
  /// </summary>
  /// <param name="position"></param>
  /// <exception cref="System.InvalidOperationException">The script tried to create a vehicle in an invalid way. (no collision loaded at <paramref name="position"/> for example)</exception>
  public Vehicle(Vector3 position) : this(position, Game.LocalPlayer.Character.Heading) { }

  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class at the player's position with the same heading as the player.
  /// </summary>
  /// <exception cref="System.InvalidOperationException">
  /// The script tried to create a vehicle in an invalid way. (no collision loaded at the player's position for example)
  /// <para>-or-</para>
  /// The game world is not in a state where player can be accessed, like from <see cref="Game.NextFrame"/> for example.
  /// </exception>
  public Vehicle() : this(Game.LocalPlayer.Character.Position) { }

  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class using a predicate to specify the model and at the specified position.
  /// </summary>
  /// <param name="modelPredicate"></param>
  /// <param name="position"></param>
  /// <param name="heading"></param>
  /// <exception cref="System.ArgumentNullException"><paramref name="modelPredicate"/> is null.</exception>
  /// <exception cref="System.ArgumentException"><paramref name="modelPredicate"/> did not match any object.</exception>
  /// <exception cref="System.InvalidOperationException">The script tried to create a vehicle in an invalid way. (no collision loaded at <paramref name="position"/> for example)</exception>
  public Vehicle(System.Predicate<Model> modelPredicate, Vector3 position, float heading) : this(PickModel(modelPredicate, IsVehicleModel), position, heading) { }

  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class using a predicate to specify the model and at the specified position with the same heading as the player.
  /// </summary>
  /// <param name="modelPredicate"></param>
  /// <param name="position"></param>
  /// <exception cref="System.ArgumentNullException"><paramref name="modelPredicate"/> is null.</exception>
  /// <exception cref="System.ArgumentException"><paramref name="modelPredicate"/> did not match any object.</exception>
  /// <exception cref="System.InvalidOperationException">The script tried to create a vehicle in an invalid way. (no collision loaded at <paramref name="position"/> for example)</exception>
  public Vehicle(System.Predicate<Model> modelPredicate, Vector3 position) : this(modelPredicate, position, Game.LocalPlayer.Character.Heading) { }

  /// <summary>
  /// Initializes a new instance of the <see cref="Vehicle"/> class using a predicate to specify the model and at the player's position with the same heading as the player.
  /// </summary>
  /// <param name="modelPredicate"></param>
  /// <exception cref="System.ArgumentNullException"><paramref name="modelPredicate"/> is null.</exception>
  /// <exception cref="System.ArgumentException"><paramref name="modelPredicate"/> did not match any object.</exception>
  /// <exception cref="System.InvalidOperationException">
  /// The script tried to create a vehicle in an invalid way. (no collision loaded at the player's position for example)
  /// <para>-or-</para>
  /// The game world is not in a state where player can be accessed, like from <see cref="Game.NextFrame"/> for example.
  /// </exception>
  public Vehicle(System.Predicate<Model> modelPredicate) : this(modelPredicate, Game.LocalPlayer.Character.Position) { }

  /// <summary>
  /// Wraps an entity that already exists in a pool. Only the base constructor runs, so none of the
  /// public constructors' defaults apply: health and top speed stay zero, there are no gears and no
  /// plate, and CanTiresBurst is false.
  /// </summary>
  protected internal Vehicle(PoolHandle handle) : base(handle) { }

  /// <summary>
  /// Filter handed to Place, DefaultModel and PickModel so that only vehicle models are used.
  /// </summary>
  private static bool IsVehicleModel(Model model) => model.IsVehicle;

  /// <summary>
  /// Created on the first read of Mods and kept for the vehicle's life.
  /// </summary>
  private VehicleModder _Mods;
  /// <summary>
  /// Door, window and wheel caches keyed by index. Door, Window and Wheel add an entry the first
  /// time an index is asked for and return that same object afterwards, which is what lets state
  /// set through the Doors, Windows and Wheels wrappers survive between reads.
  /// </summary>
  private readonly System.Collections.Generic.Dictionary<int, VehicleDoor> _Doors = new System.Collections.Generic.Dictionary<int, VehicleDoor>();
  private readonly System.Collections.Generic.Dictionary<int, VehicleWindow> _Windows = new System.Collections.Generic.Dictionary<int, VehicleWindow>();
  private readonly System.Collections.Generic.Dictionary<int, VehicleWheel> _Wheels = new System.Collections.Generic.Dictionary<int, VehicleWheel>();

  /// <summary>
  /// Gets who sat last on each seat, the ids of the players that the vehicle is locked for, and when the siren last blipped.
  /// </summary>
  internal System.Collections.Generic.Dictionary<int, Ped> PreviousOccupants { get; } = new System.Collections.Generic.Dictionary<int, Ped>();

  /// <summary>
  /// Ids of players the vehicle is locked for; as a set, locking twice keeps one entry and
  /// unlocking an absent id does nothing.
  /// </summary>
  internal System.Collections.Generic.HashSet<int> LockedForPlayers { get; } = new System.Collections.Generic.HashSet<int>();

  /// <summary>
  /// Game time, in the same units as Game.GameTime, of the last BlipSiren call that passed its
  /// checks; zero until then.
  /// </summary>
  internal uint SirenBlippedAt { get; private set; }

  /// <summary>
  /// Gets the lights that are broken, when the alarm stops sounding, and how fast the vehicle goes against its top speed, from 0 to 1.
  /// </summary>
  internal VehicleComponents BrokenComponents { get; private set; }

  /// <summary>
  /// Absolute game time at which the alarm stops, written only through the AlarmTimeLeft setter; a
  /// value at or before the current time means the alarm is silent.
  /// </summary>
  internal uint AlarmEndsAt { get; private set; }

  /// <summary>
  /// Speed as a fraction of TopSpeed, capped at 1: with TopSpeed 40, a speed of 30 gives 0.75 and a
  /// speed of 50 gives 1. A TopSpeed of zero or below gives 0 instead of dividing. CurrentGear and
  /// EngineRevolutionsRatio are built on it.
  /// </summary>
  private float SpeedRatio => TopSpeed > 0f ? Math.Min(Speed / TopSpeed, 1f) : 0f;

  /// <summary>
  /// The index of the windscreen among the windows, as in the game; cars have one.
  /// </summary>
  internal const int WindscreenIndex = 6;

  /// <summary>
  /// Gets the doors that the model has: front left and right, rear left and right where it seats four, hood and trunk; cars only.
  /// </summary>
  internal bool HasDoor(int index) => IsCar && index >= 0 && index <= 5 && (index < 2 || index > 3 || PassengerCapacity >= 3);

  /// <summary>
  /// Side windows only: cars with at least three passenger seats have four, other cars two, and
  /// non-cars none. The windscreen is outside this count and is checked separately in
  /// VehicleWindow.IsIntact.
  /// </summary>
  internal int WindowCount => IsCar ? (PassengerCapacity >= 3 ? 4 : 2) : 0;

  /// <summary>
  /// The order of the checks decides for models that pass several: car, quad bike or train give 4
  /// before bike or bicycle give 2, then plane gives 3, and anything else gives 0. VehicleWheel
  /// reads this when it picks drive wheels.
  /// </summary>
  internal int WheelCount => IsCar || IsQuadBike || IsTrain ? 4 : IsBike || IsBicycle ? 2 : IsPlane ? 3 : 0;

  /// <summary>
  /// No range check: any index, negative or past the model's doors, gets a cached object; whether
  /// the door is real is left to VehicleDoor.IsValid.
  /// </summary>
  internal VehicleDoor Door(int index) => _Doors.TryGetValue(index, out VehicleDoor door) ? door : _Doors[index] = new VehicleDoor(this, index);

  /// <summary>
  /// Same get-or-create pattern as Door; whether the index exists on the model is judged later by
  /// VehicleWindow.IsIntact.
  /// </summary>
  internal VehicleWindow Window(int index) => _Windows.TryGetValue(index, out VehicleWindow window) ? window : _Windows[index] = new VehicleWindow(this, index);

  /// <summary>
  /// Same get-or-create pattern; a new wheel takes its steering, side and drive roles from its
  /// index and from WheelCount at the moment it is first created.
  /// </summary>
  internal VehicleWheel Wheel(int index) => _Wheels.TryGetValue(index, out VehicleWheel wheel) ? wheel : _Wheels[index] = new VehicleWheel(this, index);

  /// <summary>
  /// Reads the model on each call; BlipSiren and DefaultEmergencyLighting rely on the same siren
  /// test.
  /// </summary>
  public bool HasSiren
  {
   // The MarshalAs attributes here and below pass each bool across interop as a single byte.
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("siren");
  }

  /// <summary>
  /// Stored flag; BlipSiren reads it and ApplySirenSettingsFrom copies it.
  /// </summary>
  public bool IsSirenOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsSirenSilent
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  /// <summary>
  /// Outside the library this can only be written; only internal code reads back what was set.
  /// </summary>
  public VehicleIndicatorLightsStatus IndicatorLightsStatus
  {
   set;
   internal get;
  }

  /// <summary>
  /// Set true on creation and by Repair, false by Explode.
  /// </summary>
  public bool IsDriveable
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public string LicensePlate
  {
   get;
   set;
  }

  /// <summary>
  /// A new wrapper on every read, but it holds only this vehicle and indexes into the door cache,
  /// so the doors it returns are the cached ones.
  /// </summary>
  public VehicleDoorPropertyWrapper Doors
  {
   get => new VehicleDoorPropertyWrapper(this);
  }

  public VehicleWindowPropertyWrapper Windows
  {
   get => new VehicleWindowPropertyWrapper(this);
  }

  public VehicleWheelPropertyWrapper Wheels
  {
   get => new VehicleWheelPropertyWrapper(this);
  }

  /// <summary>
  /// Wash sets this to zero; nothing here clamps it.
  /// </summary>
  public float DirtLevel
  {
   get;
   set;
  }

  /// <summary>
  /// Kept apart from LockedForPlayers; changing one does not change the other.
  /// </summary>
  public VehicleLockStatus LockStatus
  {
   get;
   set;
  }

  public bool IsStoppedAtTrafficLights
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public bool IsHandbrakeForced
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsInBurnout
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => IsBurnoutForced;
  }

  public bool IsBurnoutForced
  {
   [param: MarshalAs(UnmanagedType.U1)]
   set;
   internal get;
  }

  /// <summary>
  /// Seats minus the driver's seat, never below zero: a model with 4 seats gives 3, one with 1 seat
  /// gives 0, and a model with no info gives 0 rather than -1.
  /// </summary>
  public int PassengerCapacity
  {
   get => Math.Max(0, (Model.Info?.Seats ?? 0) - 1);
  }

  /// <summary>
  /// Goes through Passengers and so through Occupants, which means a full scan of the world's peds
  /// on each read.
  /// </summary>
  public int PassengerCount
  {
   get => Passengers.Length;
  }

  public int FreePassengerSeatsCount
  {
   get => PassengerCapacity - PassengerCount;
  }

  /// <summary>
  /// Adds the driver's seat back before subtracting every occupant: 4 seats with a driver and one
  /// passenger give 3 + 1 - 2 = 2.
  /// </summary>
  public int FreeSeatsCount
  {
   get => PassengerCapacity + 1 - Occupants.Length;
  }

  /// <summary>
  /// The driver sits at seat index -1, so this keeps every occupant except the driver.
  /// </summary>
  public Ped[] Passengers
  {
   get => Array.FindAll(Occupants, ped => ped.SeatIndex >= 0);
  }

  /// <summary>
  /// Rebuilt on every read from World.GetAllPeds, not cached; sorting by seat index puts the driver
  /// (-1) first. Code that reads several occupancy properties in a row pays for one scan per
  /// property.
  /// </summary>
  public Ped[] Occupants
  {
   get => World.GetAllPeds().Where(ped => ped.CurrentVehicle == this).OrderBy(ped => ped.SeatIndex).ToArray();
  }

  /// <summary>
  /// Null when no ped is on seat -1.
  /// </summary>
  public Ped Driver
  {
   get => GetPedOnSeat(-1);
  }

  public bool HasDriver
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Driver is not null;
  }

  public bool HasPassengers
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => PassengerCount > 0;
  }

  public bool HasOccupants
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Occupants.Length > 0;
  }

  public bool IsEmpty
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => !HasOccupants;
  }

  /// <summary>
  /// True only when no seat at all remains, the driver's seat included.
  /// </summary>
  public bool IsFull
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => FreeSeatsCount == 0;
  }

  public bool IsTaxiLightOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool HasRoof
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => IsCar;
  }

  public bool IsConvertible
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("convertible");
  }

  public VehicleConvertibleRoofState ConvertibleRoofState
  {
   get;
   set;
  }

  public bool IsStolen
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsOnAllWheels
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => !IsInAir && !IsUpsideDown;
  }

  /// <summary>
  /// 1000 after creation and after Repair, -4000 after Explode.
  /// </summary>
  public float EngineHealth
  {
   get;
   set;
  }

  /// <summary>
  /// 1000 after creation and after Repair, -1000 after Explode; PunctureFuelTank lowers it to at
  /// most zero.
  /// </summary>
  public float FuelTankHealth
  {
   get;
   set;
  }

  /// <summary>
  /// 65 after creation; Repair does not change it.
  /// </summary>
  public float FuelLevel
  {
   get;
   set;
  }

  public bool IsEngineStarting
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsEngineOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsInteriorLightOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool MustBeHotwired
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool CanTiresBurst
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsPoliceVehicle
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("police");
  }

  public bool IsDeformationEnabled
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool HasBeenDisabledByWater
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public RadioStation RadioStation
  {
   get;
   set;
  }

  /// <summary>
  /// Uses the C# field keyword: an assigned value wins, otherwise each read looks the handling data
  /// up by the model's hash, and assigning null brings that lookup back.
  /// </summary>
  public HandlingData HandlingData
  {
   get => field ?? HandlingData.GetByHash(Model.Hash);
   set;
  }

  public Vehicle Trailer
  {
   get;
   // A different trailer detaches the old one first. The new one, even if it is the same as
   // before, is attached again with its centre half the sum of both lengths behind this vehicle's
   // centre: lengths 5 and 7 put it at y = -6. Assigning null detaches the old trailer and clears
   // the field.
   set { if (field != value) field?.Detach(); value?.AttachTo(this, 0, new Vector3(0f, -(Length + value.Length) / 2f, 0f), Rotator.Zero); field = value; }
  }

  public Color PrimaryColor
  {
   get;
   set;
  }

  public Color SecondaryColor
  {
   get;
   set;
  }

  public Color PearlescentColor
  {
   get;
   set;
  }

  public Color RimColor
  {
   get;
   set;
  }

  /// <summary>
  /// The type checks below each ask the model on their own, so a model can pass several; where one
  /// answer must be picked, as in WheelCount, the order of the checks decides.
  /// </summary>
  public bool IsCar
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("car");
  }

  public bool IsPlane
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("plane");
  }

  public bool IsTrailer
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("trailer");
  }

  public bool IsQuadBike
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("quad");
  }

  public bool IsHelicopter
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("heli");
  }

  public bool IsBlimp
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("blimp");
  }

  public bool IsBike
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("bike");
  }

  public bool IsBicycle
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("bicycle");
  }

  public bool IsBoat
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("boat");
  }

  public bool IsTrain
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("train");
  }

  public bool IsSubmarine
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("submarine");
  }

  public bool IsAmphibious
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => IsAmphibiousCar || IsAmphibiousQuadBike;
  }

  public bool IsAmphibiousCar
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("amphibiouscar");
  }

  public bool IsAmphibiousQuadBike
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("amphibiousquad");
  }

  public bool HasTrailerHitch
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("trailerhitch");
  }

  public bool HasBombBay
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("bombbay");
  }

  public bool HasTracks
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("tracks");
  }

  public bool HasDiggerArm
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("diggerarm");
  }

  public bool HasForks
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("forks");
  }

  public bool HasTowArm
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("towarm");
  }

  /// <summary>
  /// Set by TowVehicle and cleared by DetachTowedVehicle; FindTowTruck searches every vehicle for
  /// one whose TowedVehicle is this one.
  /// </summary>
  public Vehicle TowedVehicle
  {
   get;
   internal set;
  }

  /// <summary>
  /// Created once on first read; the modder keeps a reference back to this vehicle.
  /// </summary>
  public VehicleModder Mods
  {
   get => _Mods ??= new VehicleModder(this);
  }

  /// <summary>
  /// How far the speed has climbed within the current gear, mapped onto 0.2 to 1: with 5 gears and
  /// a speed ratio of 0.5 the gear is 3, 0.5 * 5 - 2 = 0.5, giving 0.2 + 0.8 * 0.5 = 0.6. With the
  /// engine off it is 0.
  /// </summary>
  public float EngineRevolutionsRatio
  {
   get => IsEngineOn ? 0.2f + 0.8f * Math.Min(1f, SpeedRatio * NumberOfGears - (CurrentGear - 1)) : 0f;
  }

  /// <summary>
  /// Splits the speed ratio into equal bands, one per gear, starting at 1 and capped at
  /// NumberOfGears: with 5 gears a ratio of 0.5 gives 1 + 2 = 3, and a ratio of 1 gives min(5, 6) =
  /// 5.
  /// </summary>
  public byte CurrentGear
  {
   get => (byte)Math.Min(NumberOfGears, 1 + (int)(SpeedRatio * NumberOfGears));
  }

  /// <summary>
  /// Taken from the handling data's initial drive gears when a vehicle is created; CurrentGear and
  /// EngineRevolutionsRatio depend on it.
  /// </summary>
  public byte NumberOfGears
  {
   get;
   set;
  }

  public float DriveForce
  {
   get;
   set;
  }

  /// <summary>
  /// Taken from the model's info on creation; it is the divisor in the speed ratio.
  /// </summary>
  public float TopSpeed
  {
   get;
   set;
  }

  public float TowingCraneRaisedAmount
  {
   set;
   internal get;
  }

  public float SteeringScale
  {
   get;
   set;
  }

  public float SteeringAngle
  {
   get;
   set;
  }

  public float AccelerationScale
  {
   get;
  }

  public bool ShouldVehiclesYieldToThisVehicle
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  /// <summary>
  /// Works against AlarmEndsAt in game-time milliseconds: at game time 10000, setting 3 seconds
  /// stores 13000, and a read at 11500 returns 1.5 seconds. Negative values are clamped to zero and
  /// so end the alarm now; after the end the getter returns zero rather than a negative span.
  /// </summary>
  public TimeSpan AlarmTimeLeft
  {
   get => AlarmEndsAt > Game.GameTime ? TimeSpan.FromMilliseconds(AlarmEndsAt - Game.GameTime) : TimeSpan.Zero;
   set => AlarmEndsAt = Game.GameTime + (uint)Math.Max(0d, value.TotalMilliseconds);
  }

  /// <summary>
  /// Follows from AlarmTimeLeft; no separate flag is kept.
  /// </summary>
  public bool IsAlarmSounding
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => AlarmTimeLeft > TimeSpan.Zero;
  }

  public bool HasTrailer
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Trailer is not null;
  }

  public bool IsBig
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => Model.Has("big");
  }

  public LicensePlateType LicensePlateType
  {
   get;
   internal set;
  }

  public LicensePlateStyle LicensePlateStyle
  {
   get;
   set;
  }

  /// <summary>
  /// Returns the first class, in value order, whose name the model's Has test accepts. The position
  /// in the names array is used as the value, which works because the members run from 0 to 22
  /// without gaps. With no match the position is -1, which casts to an unnamed VehicleClass value.
  /// </summary>
  public VehicleClass Class
  {
   get => (VehicleClass)Array.FindIndex(Enum.GetNames(typeof(VehicleClass)), name => Model.Has(name));
  }

  public float DesiredVerticalFlightPhase
  {
   get;
   set;
  }

  public float VerticalFlightPhase
  {
   get;
   set;
  }

  /// <summary>
  /// Looks the lighting up by the model name in upper case for siren models, and by null for all
  /// others.
  /// </summary>
  public EmergencyLighting DefaultEmergencyLighting
  {
   get => EmergencyLighting.GetByName(Model.Has("siren") ? Model.Name.ToUpperInvariant() : null);
  }

  /// <summary>
  /// An override, when set, replaces the model's default.
  /// </summary>
  public EmergencyLighting EmergencyLighting
  {
   get => EmergencyLightingOverride ?? DefaultEmergencyLighting;
  }

  public EmergencyLighting EmergencyLightingOverride
  {
   get;
   set;
  }

  /// <summary>
  /// Copies the source's effective lighting, whether that is its override or its default, into this
  /// vehicle's override, together with its siren-on and silent flags.
  /// </summary>
  public void ApplySirenSettingsFrom(Vehicle vehicle) => (EmergencyLightingOverride, IsSirenOn, IsSirenSilent) = (vehicle.EmergencyLighting, vehicle.IsSirenOn, vehicle.IsSirenSilent);

  /// <summary>
  /// Lowers a positive value to zero and leaves a value already below zero as it is: 800 becomes 0,
  /// and -300 stays -300.
  /// </summary>
  public void PunctureFuelTank() => FuelTankHealth = Math.Min(FuelTankHealth, 0f);

  /// <summary>
  /// Fetches doors 0 to 5 through Door, which caches all six, then keeps those that pass IsValid. A
  /// car with one passenger seat gets 0, 1, 4 and 5, since HasDoor rules out 2 and 3 unless there
  /// are at least three passenger seats.
  /// </summary>
  public VehicleDoor[] GetDoors() => Array.FindAll(Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5 }, Door), door => door.IsValid());

  /// <summary>
  /// Returns the current driver instead of spawning when seat -1 is taken. Otherwise it spawns a
  /// ped from a model passing the human test, next to the vehicle and at its heading, and warps it
  /// into the driver's seat.
  /// </summary>
  public Ped CreateRandomDriver() { if (!IsSeatFree(-1)) return Driver; var driver = new Ped(model => model.Has("human"), GetOffsetPositionRight(-Width), Heading); driver.WarpIntoVehicle(this, -1); return driver; }

  /// <summary>
  /// Clears only the given bits: with both headlights broken (64 | 128), repairing RightHeadLight
  /// leaves 128.
  /// </summary>
  public void RepairComponents(VehicleComponents components) => BrokenComponents &= ~components;

  /// <summary>
  /// True when every given bit is set, so passing no components gives true here and false from
  /// AreAnyComponentsBroken below. With 192 broken, asking about RightHeadLight | RightRearLight
  /// (80) gives false here and true there.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public bool AreAllComponentsBroken(VehicleComponents components) => (BrokenComponents & components) == components;

  [return: MarshalAs(UnmanagedType.U1)]
  public bool AreAnyComponentsBroken(VehicleComponents components) => (BrokenComponents & components) != 0;

  public override void MakePersistent() => base.MakePersistent();

  /// <summary>
  /// Records the towed vehicle and attaches it behind this one, half the sum of both lengths back
  /// and 0.5 up, with the first rotation component at 10 when front is true and at -10 otherwise.
  /// </summary>
  public void TowVehicle(Vehicle vehicle, [MarshalAs(UnmanagedType.U1)] bool front) { TowedVehicle = vehicle; vehicle.AttachTo(this, 0, new Vector3(0f, -(Length + vehicle.Length) / 2f, 0.5f), new Rotator(front ? 10f : -10f, 0f, 0f)); }

  /// <summary>
  /// With nothing towed the detach is skipped and the field is simply set to null.
  /// </summary>
  public void DetachTowedVehicle() { TowedVehicle?.Detach(); TowedVehicle = null; }

  /// <summary>
  /// Does nothing when no truck tows this vehicle.
  /// </summary>
  public void DetachFromTowTruck() => FindTowTruck()?.DetachTowedVehicle();

  /// <summary>
  /// Scans every vehicle in the world; returns null when none has this one as its towed vehicle.
  /// </summary>
  public Vehicle FindTowTruck() => Array.Find(World.GetAllVehicles(), truck => truck.TowedVehicle == this);

  public void Deform(Vector3 offset, float radius, float amount) => Health = Math.Max(0, Health - (int)(amount * radius));

  [return: MarshalAs(UnmanagedType.U1)]
  public bool IsLockedForPlayer(Player player) => LockedForPlayers.Contains(player.Id);

  /// <summary>
  /// Adds or removes the player's id; IsLockedForPlayer reads the same set.
  /// </summary>
  public void SetLockedForPlayer(Player player, [MarshalAs(UnmanagedType.U1)] bool locked) { if (locked) LockedForPlayers.Add(player.Id); else LockedForPlayers.Remove(player.Id); }

  /// <summary>
  /// Passenger seats only, 0 through PassengerCapacity - 1; null when all are taken or the vehicle
  /// has none.
  /// </summary>
  public int? GetFreePassengerSeatIndex() => GetFreeSeatIndex(0, PassengerCapacity - 1);

  /// <summary>
  /// Clamps the requested range to -1 through PassengerCapacity - 1 and returns the lowest free
  /// seat: with capacity 3, arguments -5 and 10 scan -1, 0, 1 and 2. A range that ends before it
  /// starts, or a full vehicle, gives null. Each IsSeatFree call rescans the world's peds.
  /// </summary>
  public int? GetFreeSeatIndex(int minimumSeatIndex, int maximumSeatIndex) { for (int seat = Math.Max(minimumSeatIndex, -1); seat <= Math.Min(maximumSeatIndex, PassengerCapacity - 1); seat++) { if (IsSeatFree(seat)) return seat; } return null; }

  /// <summary>
  /// Includes the driver's seat, which is checked first.
  /// </summary>
  public int? GetFreeSeatIndex() => GetFreeSeatIndex(-1, PassengerCapacity - 1);

  /// <summary>
  /// Indices below -1, or at PassengerCapacity and above, count as not free instead of throwing.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public bool IsSeatFree(int seatIndex) => seatIndex >= -1 && seatIndex < PassengerCapacity && GetPedOnSeat(seatIndex) is null;

  /// <summary>
  /// Null when nobody is on the seat.
  /// </summary>
  public Ped GetPedOnSeat(int seatIndex) => Array.Find(Occupants, ped => ped.SeatIndex == seatIndex);

  /// <summary>
  /// Null when nothing is recorded for the seat.
  /// </summary>
  public Ped GetPreviousPedOnSeat(int seatIndex) => PreviousOccupants.TryGetValue(seatIndex, out Ped ped) ? ped : null;

  /// <summary>
  /// Resets health to MaxHealth, engine and tank to 1000, drivability, fire and every component
  /// bit, then the cached parts. Doors, windows and wheels that were never asked for are not in the
  /// caches, but they start undamaged when they are first created.
  /// </summary>
  public void Repair()
  {
   (Health, EngineHealth, FuelTankHealth, IsDriveable, IsOnFire) = (MaxHealth, 1000f, 1000f, true, false);
   // Clears both damage flags, so a door that was broken off or removed becomes valid again where
   // the model has that door.
   foreach (VehicleDoor door in _Doors.Values) (door.IsDamaged, door.IsRemoved) = (false, false);
   // Clears the smashed and removed state but leaves whether the window is rolled down.
   foreach (VehicleWindow window in _Windows.Values) window.Repair();
   // Wheel and tyre health go back to 1000; the other wheel settings are left as they are.
   foreach (VehicleWheel wheel in _Wheels.Values) (wheel.Health, wheel.TireHealth) = (1000f, 1000f);
   BrokenComponents = 0;
  }

  public void Wash() => DirtLevel = 0f;

  /// <summary>
  /// Occupants are killed first, while the occupant scan still finds them. Then health goes to 0,
  /// engine to -4000 and tank to -1000, the engine is turned off, fire is set, and every component
  /// bit is marked broken.
  /// </summary>
  public void Explode([MarshalAs(UnmanagedType.U1)] bool makeExplosion)
  {
   foreach (Ped occupant in Occupants) occupant.Kill();
   (Health, EngineHealth, FuelTankHealth, IsDriveable, IsEngineOn, IsOnFire, BrokenComponents) = (0, -4000f, -1000f, false, false, true, VehicleComponents.All);
   // The explosion is optional; the state changes above happen either way.
   if (makeExplosion) World.SpawnExplosion(Position, 5f, this);
  }

  public void Explode() => Explode(true);

  /// <summary>
  /// Goes through the window cache, so the windscreen object is created here if it was never read.
  /// </summary>
  public void DetachWindscreen() => Window(WindscreenIndex).Remove();

  /// <summary>
  /// Stamps the game time only for vehicles with a siren, and when the siren is already on, only if
  /// evenIfOn is true.
  /// </summary>
  public void BlipSiren([MarshalAs(UnmanagedType.U1)] bool evenIfOn) { if (HasSiren && (evenIfOn || !IsSirenOn)) SirenBlippedAt = Game.GameTime; }
 }

 /// <summary>
 /// Class matches these member names against the model, and the values must keep running from 0
 /// without gaps for that getter's position-to-value cast.
 /// </summary>
 public enum VehicleClass
 {
  Compact = 0,
  Sedan = 1,
  SUV = 2,
  Coupe = 3,
  Muscle = 4,
  SportClassic = 5,
  Sport = 6,
  Super = 7,
  Motorcycle = 8,
  OffRoad = 9,
  Industrial = 10,
  Utility = 11,
  Van = 12,
  Cycle = 13,
  Boat = 14,
  Helicopter = 15,
  Plane = 16,
  Service = 17,
  Emergency = 18,
  Military = 19,
  Commercial = 20,
  Rail = 21,
  OpenWheel = 22,
 }

 /// <summary>
 /// One bit per light, so values combine with |. All sets all 64 bits, including ones that no light
 /// uses, and it is what Explode stores.
 /// </summary>
 [Flags]
 public enum VehicleComponents : ulong
 {
  RightRearIndicatorLight = 1uL,
  LeftRearIndicatorLight = 2uL,
  RightFrontIndicatorLight = 4uL,
  LeftFrontIndicatorLight = 8uL,
  RightRearLight = 16uL,
  LeftRearLight = 32uL,
  RightHeadLight = 64uL,
  LeftHeadLight = 128uL,
  RightReverseLight = 256uL,
  LeftReverseLight = 512uL,
  RightBrakeLight = 1024uL,
  LeftBrakeLight = 2048uL,
  RightHighBeamLight = 4096uL,
  LeftHighBeamLight = 8192uL,
  All = ulong.MaxValue,
 }

 public enum VehicleConvertibleRoofState
 {
  Raised = 0,
  Lowering = 1,
  Lowered = 2,
  Raising = 3,
 }

 /// <summary>
 /// State of one door, created and cached by Vehicle.Door.
 /// </summary>
 [Serializable]
 public sealed class VehicleDoor
 {
  internal VehicleDoor(Vehicle vehicle, int index) => (Vehicle, Index) = (vehicle, index);

  /// <summary>
  /// Gets whether the door was taken off the vehicle.
  /// </summary>
  internal bool IsRemoved { get; set; }

  public Vehicle Vehicle
  {
   get;
  }

  public int Index
  {
   get;
  }

  /// <summary>
  /// Fully open means a ratio of 1 or more; assigning true sets exactly 1, and false closes it to
  /// 0.
  /// </summary>
  public bool IsFullyOpen
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => AngleRatio >= 1f;
   [param: MarshalAs(UnmanagedType.U1)]
   set => AngleRatio = value ? 1f : 0f;
  }

  /// <summary>
  /// Any ratio above 0 counts as open: at 0.4 this is true while IsFullyOpen is false. Assigning
  /// false closes the door fully.
  /// </summary>
  public bool IsOpen
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => AngleRatio > 0f;
   [param: MarshalAs(UnmanagedType.U1)]
   set => AngleRatio = value ? 1f : 0f;
  }

  /// <summary>
  /// Set by BreakOff and cleared by Vehicle.Repair.
  /// </summary>
  public bool IsDamaged
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   internal set;
  }

  /// <summary>
  /// No clamp is applied here, so the stored ratio is whatever was last assigned.
  /// </summary>
  public float AngleRatio
  {
   get;
   set;
  }

  /// <summary>
  /// Marks the door damaged as well as removed; Remove below only removes it.
  /// </summary>
  public void BreakOff() => (IsDamaged, IsRemoved) = (true, true);

  public void Remove() => IsRemoved = true;

  public void Open([MarshalAs(UnmanagedType.U1)] bool instantly) => AngleRatio = 1f;

  public void Open([MarshalAs(UnmanagedType.U1)] bool loose, [MarshalAs(UnmanagedType.U1)] bool instantly) => AngleRatio = 1f;

  /// <summary>
  /// A removed door keeps its angle; only a door still on the vehicle is set to 0.
  /// </summary>
  public void Close([MarshalAs(UnmanagedType.U1)] bool instantly) => AngleRatio = IsRemoved ? AngleRatio : 0f;

  /// <summary>
  /// False when the vehicle is gone, when the index is not a door of this model, or when the door
  /// was removed.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public bool IsValid() => Vehicle.Exists() && Vehicle.HasDoor(Index) && !IsRemoved;
 }

 /// <summary>
 /// Cheap to copy: it holds only the vehicle, and every lookup goes to that vehicle's door cache.
 /// </summary>
 public struct VehicleDoorPropertyWrapper
 {
  internal VehicleDoorPropertyWrapper(Vehicle vehicle) => _Vehicle = vehicle;

  private readonly Vehicle _Vehicle;

  public VehicleDoor this[int index]
  {
   get => _Vehicle.Door(index);
  }
 }

 [Flags]
 public enum VehicleDrivingFlags : uint
 {
  None = 0u,
  FollowTraffic = 0x01u,
  YieldToCrossingPedestrians = 0x02u,
  DriveAroundVehicles = 0x04u,
  DriveAroundPeds = 0x10u,
  DriveAroundObjects = 0x20u,
  RespectIntersections = 0x80u,
  AllowWrongWay = 0x200u,
  Reverse = 0x400u,
  AllowMedianCrossing = 0x40000u,
  DriveBySight = 0x400000u,
  IgnorePathFinding = 0x1000000u,
  AvoidHighways = 0x20000000u,
  StopAtDestination = 0x80000000u,
  /// <summary>
  /// Normal sets bits 0x01, 0x02, 0x04, 0x10, 0x20 and 0x80, which is 0xB7 in all.
  /// </summary>
  Normal = FollowTraffic | YieldToCrossingPedestrians | DriveAroundVehicles | DriveAroundPeds | DriveAroundObjects | RespectIntersections,
  /// <summary>
  /// Emergency drops FollowTraffic and RespectIntersections from Normal and adds AllowWrongWay and
  /// AllowMedianCrossing, which is 0x40236 in all.
  /// </summary>
  Emergency = YieldToCrossingPedestrians | DriveAroundVehicles | DriveAroundPeds | DriveAroundObjects | AllowWrongWay | AllowMedianCrossing,
 }

 /// <summary>
 /// Plain values, not flags, although Both equals RightOnly plus LeftOnly.
 /// </summary>
 public enum VehicleIndicatorLightsStatus
 {
  Off = 0,
  RightOnly = 1,
  LeftOnly = 2,
  Both = 3,
 }

 public enum VehicleLockStatus
 {
  Unlocked = 0,
  Locked = 2,
  LockedButCanBeBrokenInto = 4,
 }

 public enum VehicleManeuver
 {
  Wait = 1,
  ReverseStraight75 = 3,
  HandBrakeLeft = 4,
  HandBrakeRight = 5,
  HandBrakeStraight = 6,
  GoForwardLeft = 7,
  GoForwardRight = 8,
  GoForwardStraightHalfAcceleration = 9,
  SwerveLeft = 10,
  SwerveRight = 11,
  ReverseLeft = 13,
  ReverseRight = 14,
  HeadOnCollision = 19,
  SwerveAndBrakeLeft = 20,
  SwerveAndBrakeRight = 21,
  ReverseStraight50 = 22,
  GoForwardWithCustomSteeringAngle = 23,
  GoForwardStraightBraking = 24,
  HandBrakeUTurn = 25,
  UTurn = 26,
  HandBrakeDrivingDirection = 27,
  ReverseStraight = 28,
  BurnOut = 30,
  RevEngine = 31,
  GoForwardStraight = 32,
  SurfaceSubmarine = 33,
 }

 public enum VehicleModType
 {
  Spoiler = 0,
  FrontBumper = 1,
  RearBumper = 2,
  Skirt = 3,
  Exhaust = 4,
  Chassis = 5,
  Grill = 6,
  Bonnet = 7,
  LeftFender = 8,
  RightFender = 9,
  Roof = 10,
  Engine = 11,
  Brakes = 12,
  Transmission = 13,
  Horns = 14,
  Suspension = 15,
  Armor = 16,
  Turbo = 18,
  TireSmoke = 20,
  XenonHeadlights = 22,
  Wheels = 23,
  BikeWheels = 24,
  PlateHolder = 25,
  VanityPlates = 26,
  TrimDesign = 27,
  Ornaments = 28,
  Dashboard = 29,
  DialDesign = 30,
  DoorSpeakers = 31,
  Seats = 32,
  SteeringWheels = 33,
  ColumnShifterLevers = 34,
  Plaques = 35,
  Speakers = 36,
  Trunk = 37,
  Hydraulics = 38,
  EngineBlock = 39,
  AirFilter = 40,
  Struts = 41,
  ArchCover = 42,
  Aerials = 43,
  Trim = 44,
  Tank = 45,
  Windows = 46,
  Livery = 48,
 }

 /// <summary>
 /// Mod state for one vehicle, reached through Vehicle.Mods. Counts stay zero until InstallModKit
 /// fills them from the table. Indices start at -1, the stock part, and ApplyAllMods pulls any
 /// index at or past its count back to -1.
 /// </summary>
 [Serializable]
 public sealed class VehicleModder
 {
  internal VehicleModder(Vehicle vehicle)
  {
   _Vehicle = vehicle;
   // Bikes start on bike wheels and every other vehicle on sport wheels.
   _WheelType = vehicle.IsBike ? VehicleWheelType.Bike : VehicleWheelType.Sport;
   // Reflection sets every public property whose name ends in ModIndex to -1, so any property
   // added with that suffix must take an int or SetValue throws.
   foreach (var index in GetType().GetProperties().Where(property => property.Name.EndsWith("ModIndex"))) index.SetValue(this, -1);
  }

  private readonly Vehicle _Vehicle;
  /// <summary>
  /// The wheel type and index are kept in fields, read through GetWheelMod and changed through
  /// SetWheelMod.
  /// </summary>
  private VehicleWheelType _WheelType;
  private int _WheelModIndex = -1;

  /// <summary>
  /// Gets whether the mod kit is installed: the model's mods can be had only then.
  /// </summary>
  internal bool IsModKitInstalled { get; private set; }

  /// <summary>
  /// The number of mods of each kind that the game's cars have, by property name.
  /// </summary>
  private static readonly System.Collections.Generic.Dictionary<string, int> CarModCounts = new System.Collections.Generic.Dictionary<string, int>
  {
   ["SpoilerModCount"] = 4, ["FrontBumperModCount"] = 3, ["RearBumperModCount"] = 3, ["SkirtModCount"] = 2, ["ExhaustModCount"] = 4, ["ChassisModCount"] = 2,
   ["GrillModCount"] = 2, ["BonnetModCount"] = 3, ["LeftFenderModCount"] = 2, ["RightFenderModCount"] = 2, ["RoofModCount"] = 2, ["EngineModCount"] = 4,
   ["BrakesModCount"] = 3, ["TransmissionModCount"] = 3, ["HornsModCount"] = 20, ["SuspensionModCount"] = 4, ["ArmorModCount"] = 5,
  };

  /// <summary>
  /// There is no range check on set; ApplyAllMods resets an index that is at or past the matching
  /// count. The same holds for every ModIndex below.
  /// </summary>
  public int SpoilerModIndex
  {
   get;
   set;
  }

  /// <summary>
  /// Zero until InstallModKit runs; after that it is the table value for cars and zero for other
  /// types. The same holds for every ModCount below.
  /// </summary>
  public int SpoilerModCount
  {
   get;
   internal set;
  }

  public int FrontBumperModIndex
  {
   get;
   set;
  }

  public int FrontBumperModCount
  {
   get;
   internal set;
  }

  public int RearBumperModIndex
  {
   get;
   set;
  }

  public int RearBumperModCount
  {
   get;
   internal set;
  }

  public int SkirtModIndex
  {
   get;
   set;
  }

  public int SkirtModCount
  {
   get;
   internal set;
  }

  public int ExhaustModIndex
  {
   get;
   set;
  }

  public int ExhaustModCount
  {
   get;
   internal set;
  }

  public int ChassisModIndex
  {
   get;
   set;
  }

  public int ChassisModCount
  {
   get;
   internal set;
  }

  public int GrillModIndex
  {
   get;
   set;
  }

  public int GrillModCount
  {
   get;
   internal set;
  }

  public int BonnetModIndex
  {
   get;
   set;
  }

  public int BonnetModCount
  {
   get;
   internal set;
  }

  public int LeftFenderModIndex
  {
   get;
   set;
  }

  public int LeftFenderModCount
  {
   get;
   internal set;
  }

  public int RightFenderModIndex
  {
   get;
   set;
  }

  public int RightFenderModCount
  {
   get;
   internal set;
  }

  public int RoofModIndex
  {
   get;
   set;
  }

  public int RoofModCount
  {
   get;
   internal set;
  }

  public int EngineModIndex
  {
   get;
   set;
  }

  public int EngineModCount
  {
   get;
   internal set;
  }

  public int BrakesModIndex
  {
   get;
   set;
  }

  public int BrakesModCount
  {
   get;
   internal set;
  }

  public int TransmissionModIndex
  {
   get;
   set;
  }

  public int TransmissionModCount
  {
   get;
   internal set;
  }

  public int HornsModIndex
  {
   get;
   set;
  }

  public int HornsModCount
  {
   get;
   internal set;
  }

  public int SuspensionModIndex
  {
   get;
   set;
  }

  public int SuspensionModCount
  {
   get;
   internal set;
  }

  public int ArmorModIndex
  {
   get;
   set;
  }

  public int ArmorModCount
  {
   get;
   internal set;
  }

  /// <summary>
  /// Plain flags that InstallModKit and ApplyAllMods leave alone.
  /// </summary>
  public bool HasTurbo
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool HasXenonHeadlights
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  /// <summary>
  /// Each table key must be the exact name of a count property: GetProperty returns null for a
  /// missing name, and the SetValue call then throws. A car gets the table values, such as 4
  /// spoilers and 20 horns, and any other vehicle gets 0 for each. Running it again gives the same
  /// result.
  /// </summary>
  public void InstallModKit()
  {
   IsModKitInstalled = true;
   foreach (var count in CarModCounts) GetType().GetProperty(count.Key).SetValue(this, _Vehicle.IsCar ? count.Value : 0);
  }

  /// <summary>
  /// Zero without the mod kit. With it, the Bike type gives 13 on bikes, any other type gives 25 on
  /// cars, and every other pairing gives 0.
  /// </summary>
  public int GetWheelModCount(VehicleWheelType wheelType) => !IsModKitInstalled ? 0 : wheelType == VehicleWheelType.Bike ? (_Vehicle.IsBike ? 13 : 0) : (_Vehicle.IsCar ? 25 : 0);

  public void GetWheelMod(out VehicleWheelType type, out int modIndex) => (type, modIndex) = (_WheelType, _WheelModIndex);

  /// <summary>
  /// Accepts -1 through the count minus one for the given type. The right-hand side throws before
  /// anything is assigned, so a rejected call leaves the wheel type and index as they were. On a
  /// car with the kit, Sport index 24 passes and 25 throws; without the kit only -1 passes.
  /// </summary>
  public void SetWheelMod(VehicleWheelType type, int modIndex, [MarshalAs(UnmanagedType.U1)] bool customTires) => (_WheelType, _WheelModIndex) = (type, modIndex >= -1 && modIndex < GetWheelModCount(type) ? modIndex : throw new ArgumentOutOfRangeException(nameof(modIndex), modIndex, $"The {type} wheel mods of this vehicle are -1 to {GetWheelModCount(type) - 1}."));

  /// <summary>
  /// Applies the mods: an index outside the model's count of its kind goes back to the stock part (-1).
  /// </summary>
  public void ApplyAllMods()
  {
   // Walks the same table as InstallModKit, so only the kinds listed there are checked.
   foreach (var count in CarModCounts)
   {
    // Pairs each count with its index by name, so SpoilerModCount gives SpoilerModIndex.
    var index = GetType().GetProperty(count.Key.Replace("Count", "Index"));
    // An index equal to or above its count goes to -1: with a count of 3, index 3 becomes -1 and
    // index 2 stays. Before InstallModKit every count is 0, so any index of 0 or more is reset.
    if ((int)index.GetValue(this) >= (int)GetType().GetProperty(count.Key).GetValue(this)) index.SetValue(this, -1);
   }
  }
 }

 /// <summary>
 /// Walks an entity pool and yields only the entries that the pool provider maps to a Vehicle.
 /// </summary>
 public class VehiclePoolEnumerator : AdvancedPoolEnumerator<Vehicle>
 {
  public VehiclePoolEnumerator(UInt64 pool) : base(pool) { }

  /// <summary>
  /// An entry counts only if the provider returns a Vehicle for it; other entity kinds are skipped.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  protected override bool IsItemValid(UInt64 address) => Game.EntityPoolProvider.Get((uint)address) is Vehicle;

  /// <summary>
  /// Same lookup as IsItemValid, without the type filter.
  /// </summary>
  protected override IHandleable GetHandleableByAddress(UInt64 address) => Game.EntityPoolProvider.Get((uint)address);
 }

 public enum VehicleType
 {
  Invalid = -1,
  Car = 0,
  Plane = 1,
  Trailer = 2,
  QuadBike = 3,
  Draft = 4,
  AmphibiousCar = 6,
  AmphibiousQuadBike = 7,
  Helicopter = 8,
  Blimp = 9,
  Autogyro = 10,
  Bike = 11,
  Bicycle = 12,
  Boat = 13,
  Train = 14,
  Submarine = 15,
 }

 /// <summary>
 /// Per-wheel state, created and cached by Vehicle.Wheel.
 /// </summary>
 [Serializable]
 public sealed class VehicleWheel
 {
  /// <summary>
  /// Roles come from the index: wheels 0 and 1 steer, even indices face left, and indices 2 and
  /// above drive, as does every wheel of a vehicle with fewer than four. On a car, wheel 0 steers
  /// but does not drive and wheel 3 drives; on a bike, wheels 0 and 1 both steer and drive.
  /// </summary>
  internal VehicleWheel(Vehicle vehicle, int index)
  {
   (_Vehicle, _Index, Health, TireHealth, SuspensionStrength) = (vehicle, index, 1000f, 1000f, 1f);
   (IsSteeringWheel, IsFacingLeft, IsDriveWheel) = (index < 2, index % 2 == 0, index >= 2 || vehicle.WheelCount < 4);
  }

  private readonly Vehicle _Vehicle;
  private readonly int _Index;

  /// <summary>
  /// Gets where the wheel touches the ground, relative to the vehicle: front pair, then rear pair, left first.
  /// </summary>
  private Vector3 Offset => new Vector3((_Index % 2 == 0 ? -1f : 1f) * _Vehicle.Width / 2f, (_Index < 2 ? 1f : -1f) * _Vehicle.Length / 3f, -_Vehicle.Height / 2f);

  public float Health
  {
   get;
   set;
  }

  /// <summary>
  /// Only library code changes this, through FixTire, BurstTire and Vehicle.Repair.
  /// </summary>
  public float TireHealth
  {
   get;
   internal set;
  }

  public float AngleLimit
  {
   get;
   set;
  }

  public float SuspensionStrength
  {
   get;
   set;
  }

  public float Temperature
  {
   get;
   set;
  }

  /// <summary>
  /// Not a recorded hit: it is recomputed from a fixed offset on each read, half the width to the
  /// side, a third of the length forward or back, and half the height down. A 2 by 4.5 by 1.5
  /// vehicle puts wheel 0 at (-1, 1.5, -0.75) before GetOffsetPosition places it in the world.
  /// </summary>
  public Vector3 LastContactPoint
  {
   get => _Vehicle.GetOffsetPosition(Offset);
  }

  /// <summary>
  /// Touching means no more than 0.1 above the ground height at that point: a point at Z 30.05 over
  /// ground at 30.0 touches, and one at 30.2 does not.
  /// </summary>
  public bool IsTouching
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => LastContactPoint.Z <= World.GetGroundZ(LastContactPoint, false, true) + 0.1f;
  }

  public bool IsSteeringWheel
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsFacingLeft
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsDriveWheel
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public bool IsOnFire
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public void FixTire() => TireHealth = 1000f;

  /// <summary>
  /// Does nothing on vehicles whose CanTiresBurst is false; that flag is true after the public
  /// constructors.
  /// </summary>
  public void BurstTire() { if (_Vehicle.CanTiresBurst) TireHealth = 0f; }
 }

 /// <summary>
 /// Holds only the vehicle; indexing goes to that vehicle's wheel cache.
 /// </summary>
 public struct VehicleWheelPropertyWrapper
 {
  internal VehicleWheelPropertyWrapper(Vehicle vehicle) => _Vehicle = vehicle;

  private readonly Vehicle _Vehicle;

  public VehicleWheel this[int index]
  {
   get => _Vehicle.Wheel(index);
  }
 }

 /// <summary>
 /// Bike is the one value that VehicleModder treats differently, both for the starting type and in
 /// GetWheelModCount.
 /// </summary>
 public enum VehicleWheelType
 {
  Sport = 0,
  Muscle = 1,
  Lowrider = 2,
  SUV = 3,
  Offroad = 4,
  Tuner = 5,
  Bike = 6,
  HighEnd = 7,
  BennysOriginals = 8,
  BennysBespoke = 9,
  OpenWheel = 10,
  Street = 11,
  Track = 12,
 }

 /// <summary>
 /// Glass state of one window, created and cached by Vehicle.Window.
 /// </summary>
 [Serializable]
 public sealed class VehicleWindow
 {
  internal VehicleWindow(Vehicle vehicle, int index) => (_Vehicle, _Index) = (vehicle, index);

  private readonly Vehicle _Vehicle;
  private readonly int _Index;
  /// <summary>
  /// Smashed and removed are tracked separately; either one makes the window not intact.
  /// </summary>
  private bool _Smashed, _Removed;

  /// <summary>
  /// Gets whether the window is rolled down.
  /// </summary>
  internal bool IsRolledDown { get; private set; }

  /// <summary>
  /// A window counts only if the model has it: a side index below WindowCount, or the windscreen
  /// index on a car. On a car with one passenger seat, indices 0, 1 and 6 can be intact and index 2
  /// never is. Rolling a window down does not affect this.
  /// </summary>
  public bool IsIntact
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get => (_Index < _Vehicle.WindowCount || _Index == Vehicle.WindscreenIndex && _Vehicle.IsCar) && !_Smashed && !_Removed;
  }

  public void Remove() => _Removed = true;

  public void RollUp() => IsRolledDown = false;

  public void RollDown() => IsRolledDown = true;

  public void Smash() => _Smashed = true;

  /// <summary>
  /// Undoes smashing and removal together and leaves the rolled-down state alone.
  /// </summary>
  public void Repair() => (_Smashed, _Removed) = (false, false);
 }

 /// <summary>
 /// Holds only the vehicle; indexing goes to that vehicle's window cache.
 /// </summary>
 public struct VehicleWindowPropertyWrapper
 {
  internal VehicleWindowPropertyWrapper(Vehicle vehicle) => _Vehicle = vehicle;

  private readonly Vehicle _Vehicle;

  public VehicleWindow this[int index]
  {
   get => _Vehicle.Window(index);
  }
 }
}
