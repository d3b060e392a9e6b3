using System;
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public sealed class HandlingData : IHandleable, IAddressable
{
    internal extern HandlingData(PoolHandle handle);

    public extern PoolHandle Handle { get; }

    public extern IntPtr MemoryAddress { get; }

    public extern uint Hash { get; }

    public extern float Mass { get; set; }

    public extern float BrakeForce { get; set; }

    public extern int InitialDriveGears { get; set; }

    public extern float DriveInertia { get; set; }

    public extern float InitialDriveForce { get; set; }

    public extern float TopSpeed { get; set; }

    public extern float ClutchChangeRateScaleUpShift { get; set; }

    public extern float ClutchChangeRateScaleDownShift { get; set; }

    public extern Vector3 CenterOfMassOffset { get; set; }

    public extern Vector3 InertiaMultiplier { get; set; }

    public extern float PercentSubmerged { get; set; }

    public extern float HandBrakeForce { get; set; }

    public extern float SteeringLock { get; set; }

    public extern float TractionCurveMaximum { get; set; }

    public extern float TractionCurveMinimum { get; set; }

    public extern float TractionSpringDeltaMaximum { get; set; }

    public extern float CamberStiffnesss { get; set; }

    public extern float TractionBiasFront { get; set; }

    public extern float TractionLossMultiplier { get; set; }

    public extern float SuspensionForce { get; set; }

    public extern float SuspensionCompressionDamping { get; set; }

    public extern float SuspensionReboundDamping { get; set; }

    public extern float SuspensionUpperLimit { get; set; }

    public extern float SuspensionLowerLimit { get; set; }

    public extern float SuspensionRaise { get; set; }

    public extern float SuspensionBiasFront { get; set; }

    public extern float AntiRollBarForce { get; set; }

    public extern float AntiRollBarBiasFront { get; set; }

    public extern float RollCenterHeightFront { get; set; }

    public extern float RollCenterHeightRear { get; set; }

    public extern float CollisionDamageMultiplier { get; set; }

    public extern float WeaponDamageMultiplier { get; set; }

    public extern float DeformationDamageMultiplier { get; set; }

    public extern float EngineDamageMultiplier { get; set; }

    public extern float PetrolTankVolume { get; set; }

    public extern float OilVolume { get; set; }

    public extern float SeatOffsetDistanceX { get; set; }

    public extern float SeatOffsetDistanceY { get; set; }

    public extern float SeatOffsetDistanceZ { get; set; }

    public extern int MonetaryValue { get; set; }

    public extern uint ModelFlags { get; set; }

    public extern uint HandlingFlags { get; set; }

    public extern uint DamageFlags { get; set; }

    public static extern HandlingData GetByName(string name);

    public static extern HandlingData GetByHash(uint hash);

    public extern bool Equals(IHandleable obj);

    public extern bool Equals(HandlingData obj);

    public static extern bool operator ==(HandlingData left, HandlingData right);

    public static extern bool operator !=(HandlingData left, HandlingData right);

    public extern bool IsValid();
}
