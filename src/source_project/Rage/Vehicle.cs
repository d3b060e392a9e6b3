using Rage.Native;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Rage
{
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
  public Vehicle(Model model, Vector3 position, float heading) => Place(model, position, heading, IsVehicleModel);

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

  protected internal Vehicle(PoolHandle handle) : base(handle) { }

  private static bool IsVehicleModel(Model model) => model.IsVehicle;

  public extern bool HasSiren
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsSirenOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsSirenSilent
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern VehicleIndicatorLightsStatus IndicatorLightsStatus
  {
   set;
  }

  public extern bool IsDriveable
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern string LicensePlate
  {
   get;
   set;
  }

  public extern VehicleDoorPropertyWrapper Doors
  {
   get;
  }

  public extern VehicleWindowPropertyWrapper Windows
  {
   get;
  }

  public extern VehicleWheelPropertyWrapper Wheels
  {
   get;
  }

  public extern float DirtLevel
  {
   get;
   set;
  }

  public extern VehicleLockStatus LockStatus
  {
   get;
   set;
  }

  public extern bool IsStoppedAtTrafficLights
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsHandbrakeForced
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsInBurnout
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsBurnoutForced
  {
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern int PassengerCapacity
  {
   get;
  }

  public extern int PassengerCount
  {
   get;
  }

  public extern int FreePassengerSeatsCount
  {
   get;
  }

  public extern int FreeSeatsCount
  {
   get;
  }

  public extern Ped[] Passengers
  {
   get;
  }

  public extern Ped[] Occupants
  {
   get;
  }

  public extern Ped Driver
  {
   get;
  }

  public extern bool HasDriver
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasPassengers
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasOccupants
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsEmpty
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsFull
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsTaxiLightOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool HasRoof
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsConvertible
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern VehicleConvertibleRoofState ConvertibleRoofState
  {
   get;
   set;
  }

  public extern bool IsStolen
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsOnAllWheels
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern float EngineHealth
  {
   get;
   set;
  }

  public extern float FuelTankHealth
  {
   get;
   set;
  }

  public extern float FuelLevel
  {
   get;
   set;
  }

  public extern bool IsEngineStarting
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsEngineOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsInteriorLightOn
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool MustBeHotwired
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool CanTiresBurst
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsPoliceVehicle
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsDeformationEnabled
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool HasBeenDisabledByWater
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern RadioStation RadioStation
  {
   get;
   set;
  }

  public extern HandlingData HandlingData
  {
   get;
   set;
  }

  public extern Vehicle Trailer
  {
   get;
   set;
  }

  public extern Color PrimaryColor
  {
   get;
   set;
  }

  public extern Color SecondaryColor
  {
   get;
   set;
  }

  public extern Color PearlescentColor
  {
   get;
   set;
  }

  public extern Color RimColor
  {
   get;
   set;
  }

  public extern bool IsCar
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsPlane
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsTrailer
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsQuadBike
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsHelicopter
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsBlimp
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsBike
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsBicycle
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsBoat
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsTrain
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsSubmarine
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsAmphibious
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsAmphibiousCar
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsAmphibiousQuadBike
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasTrailerHitch
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasBombBay
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasTracks
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasDiggerArm
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasForks
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasTowArm
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern Vehicle TowedVehicle
  {
   get;
  }

  public extern VehicleModder Mods
  {
   get;
  }

  public extern float EngineRevolutionsRatio
  {
   get;
  }

  public extern byte CurrentGear
  {
   get;
  }

  public extern byte NumberOfGears
  {
   get;
   set;
  }

  public extern float DriveForce
  {
   get;
   set;
  }

  public extern float TopSpeed
  {
   get;
   set;
  }

  public extern float TowingCraneRaisedAmount
  {
   set;
  }

  public extern float SteeringScale
  {
   get;
   set;
  }

  public extern float SteeringAngle
  {
   get;
   set;
  }

  public extern float AccelerationScale
  {
   get;
  }

  public extern bool ShouldVehiclesYieldToThisVehicle
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern TimeSpan AlarmTimeLeft
  {
   get;
   set;
  }

  public extern bool IsAlarmSounding
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool HasTrailer
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsBig
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern LicensePlateType LicensePlateType
  {
   get;
  }

  public extern LicensePlateStyle LicensePlateStyle
  {
   get;
   set;
  }

  public extern VehicleClass Class
  {
   get;
  }

  public extern float DesiredVerticalFlightPhase
  {
   get;
   set;
  }

  public extern float VerticalFlightPhase
  {
   get;
   set;
  }

  public extern EmergencyLighting DefaultEmergencyLighting
  {
   get;
  }

  public extern EmergencyLighting EmergencyLighting
  {
   get;
  }

  public extern EmergencyLighting EmergencyLightingOverride
  {
   get;
   set;
  }

  public extern void ApplySirenSettingsFrom(Vehicle vehicle);

  public extern void PunctureFuelTank();

  public extern VehicleDoor[] GetDoors();

  public extern Ped CreateRandomDriver();

  public extern void RepairComponents(VehicleComponents components);

  [return: MarshalAs(UnmanagedType.U1)]
  public extern bool AreAllComponentsBroken(VehicleComponents components);

  [return: MarshalAs(UnmanagedType.U1)]
  public extern bool AreAnyComponentsBroken(VehicleComponents components);

  public override extern void MakePersistent();

  public extern void TowVehicle(Vehicle vehicle, [MarshalAs(UnmanagedType.U1)] bool front);

  public extern void DetachTowedVehicle();

  public extern void DetachFromTowTruck();

  public extern Vehicle FindTowTruck();

  public extern void Deform(Vector3 offset, float radius, float amount);

  [return: MarshalAs(UnmanagedType.U1)]
  public extern bool IsLockedForPlayer(Player player);

  public extern void SetLockedForPlayer(Player player, [MarshalAs(UnmanagedType.U1)] bool locked);

  public extern int? GetFreePassengerSeatIndex();

  public extern int? GetFreeSeatIndex(int minimumSeatIndex, int maximumSeatIndex);

  public extern int? GetFreeSeatIndex();

  [return: MarshalAs(UnmanagedType.U1)]
  public extern bool IsSeatFree(int seatIndex);

  public extern Ped GetPedOnSeat(int seatIndex);

  public extern Ped GetPreviousPedOnSeat(int seatIndex);

  public extern void Repair();

  public extern void Wash();

  public extern void Explode([MarshalAs(UnmanagedType.U1)] bool makeExplosion);

  public extern void Explode();

  public extern void DetachWindscreen();

  public extern void BlipSiren([MarshalAs(UnmanagedType.U1)] bool evenIfOn);
 }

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

 [Serializable]
 public sealed class VehicleDoor
 {
  internal extern VehicleDoor(Vehicle vehicle, int index);

  public extern Vehicle Vehicle
  {
   get;
  }

  public extern int Index
  {
   get;
  }

  public extern bool IsFullyOpen
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsOpen
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsDamaged
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern float AngleRatio
  {
   get;
   set;
  }

  public extern void BreakOff();

  public extern void Remove();

  public extern void Open([MarshalAs(UnmanagedType.U1)] bool instantly);

  public extern void Open([MarshalAs(UnmanagedType.U1)] bool loose, [MarshalAs(UnmanagedType.U1)] bool instantly);

  public extern void Close([MarshalAs(UnmanagedType.U1)] bool instantly);

  [return: MarshalAs(UnmanagedType.U1)]
  public extern bool IsValid();
 }

 public struct VehicleDoorPropertyWrapper
 {
  internal extern VehicleDoorPropertyWrapper(Vehicle vehicle);

  public extern VehicleDoor this[int index]
  {
   get;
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
  Normal = FollowTraffic | YieldToCrossingPedestrians | DriveAroundVehicles | DriveAroundPeds | DriveAroundObjects | RespectIntersections,
  Emergency = YieldToCrossingPedestrians | DriveAroundVehicles | DriveAroundPeds | DriveAroundObjects | AllowWrongWay | AllowMedianCrossing,
 }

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

 [Serializable]
 public sealed class VehicleModder
 {
  internal extern VehicleModder(Vehicle vehicle);

  public extern int SpoilerModIndex
  {
   get;
   set;
  }

  public extern int SpoilerModCount
  {
   get;
  }

  public extern int FrontBumperModIndex
  {
   get;
   set;
  }

  public extern int FrontBumperModCount
  {
   get;
  }

  public extern int RearBumperModIndex
  {
   get;
   set;
  }

  public extern int RearBumperModCount
  {
   get;
  }

  public extern int SkirtModIndex
  {
   get;
   set;
  }

  public extern int SkirtModCount
  {
   get;
  }

  public extern int ExhaustModIndex
  {
   get;
   set;
  }

  public extern int ExhaustModCount
  {
   get;
  }

  public extern int ChassisModIndex
  {
   get;
   set;
  }

  public extern int ChassisModCount
  {
   get;
  }

  public extern int GrillModIndex
  {
   get;
   set;
  }

  public extern int GrillModCount
  {
   get;
  }

  public extern int BonnetModIndex
  {
   get;
   set;
  }

  public extern int BonnetModCount
  {
   get;
  }

  public extern int LeftFenderModIndex
  {
   get;
   set;
  }

  public extern int LeftFenderModCount
  {
   get;
  }

  public extern int RightFenderModIndex
  {
   get;
   set;
  }

  public extern int RightFenderModCount
  {
   get;
  }

  public extern int RoofModIndex
  {
   get;
   set;
  }

  public extern int RoofModCount
  {
   get;
  }

  public extern int EngineModIndex
  {
   get;
   set;
  }

  public extern int EngineModCount
  {
   get;
  }

  public extern int BrakesModIndex
  {
   get;
   set;
  }

  public extern int BrakesModCount
  {
   get;
  }

  public extern int TransmissionModIndex
  {
   get;
   set;
  }

  public extern int TransmissionModCount
  {
   get;
  }

  public extern int HornsModIndex
  {
   get;
   set;
  }

  public extern int HornsModCount
  {
   get;
  }

  public extern int SuspensionModIndex
  {
   get;
   set;
  }

  public extern int SuspensionModCount
  {
   get;
  }

  public extern int ArmorModIndex
  {
   get;
   set;
  }

  public extern int ArmorModCount
  {
   get;
  }

  public extern bool HasTurbo
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool HasXenonHeadlights
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern void InstallModKit();

  public extern int GetWheelModCount(VehicleWheelType wheelType);

  public extern void GetWheelMod(out VehicleWheelType type, out int modIndex);

  public extern void SetWheelMod(VehicleWheelType type, int modIndex, [MarshalAs(UnmanagedType.U1)] bool customTires);

  public extern void ApplyAllMods();
 }

 public class VehiclePoolEnumerator : AdvancedPoolEnumerator<Vehicle>
 {
  public VehiclePoolEnumerator(UInt64 pool) : base(pool) { }

  [return: MarshalAs(UnmanagedType.U1)]
  protected override bool IsItemValid(UInt64 address) => Game.EntityPoolProvider.Get((uint)address) is Vehicle;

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

 [Serializable]
 public sealed class VehicleWheel
 {
  internal extern VehicleWheel(Vehicle vehicle, int index);

  public extern float Health
  {
   get;
   set;
  }

  public extern float TireHealth
  {
   get;
  }

  public extern float AngleLimit
  {
   get;
   set;
  }

  public extern float SuspensionStrength
  {
   get;
   set;
  }

  public extern float Temperature
  {
   get;
   set;
  }

  public extern Vector3 LastContactPoint
  {
   get;
  }

  public extern bool IsTouching
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsSteeringWheel
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsFacingLeft
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsDriveWheel
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern bool IsOnFire
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
   [param: MarshalAs(UnmanagedType.U1)]
   set;
  }

  public extern void FixTire();

  public extern void BurstTire();
 }

 public struct VehicleWheelPropertyWrapper
 {
  internal extern VehicleWheelPropertyWrapper(Vehicle vehicle);

  public extern VehicleWheel this[int index]
  {
   get;
  }
 }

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

 [Serializable]
 public sealed class VehicleWindow
 {
  internal extern VehicleWindow(Vehicle vehicle, int index);

  public extern bool IsIntact
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern void Remove();

  public extern void RollUp();

  public extern void RollDown();

  public extern void Smash();

  public extern void Repair();
 }

 public struct VehicleWindowPropertyWrapper
 {
  internal extern VehicleWindowPropertyWrapper(Vehicle vehicle);

  public extern VehicleWindow this[int index]
  {
   get;
  }
 }
}
