/*
 * Handling values per vehicle model, kept in a static cache so each model hash maps to one object.
 * GetByName hashes a name and hands it to GetByHash. GetByHash checks that the model is a vehicle,
 * then under a lock returns the cached object or creates one with a new pool handle and starting
 * values taken from the model. Equality compares hashes, and IsValid checks that the object is
 * still the cache's entry.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public sealed class HandlingData : IHandleable, IAddressable
{
    internal HandlingData(PoolHandle handle) => Handle = handle;

    /// <summary>
    /// Shared by every caller of GetByHash and IsValid; each access is made under a lock on this
    /// dictionary.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<uint, HandlingData> ByHash = new System.Collections.Generic.Dictionary<uint, HandlingData>();

    public PoolHandle Handle { get; }

    /// <summary>
    /// Asked through the native layer from the handle on every read; no address is stored here.
    /// </summary>
    public IntPtr MemoryAddress => Native.Functions.GetEntityAddress(Handle);

    public uint Hash { get; private set; }

    /// <summary>
    /// Plain auto-properties: setting one changes only this cached object, which later lookups of
    /// the same hash return.
    /// </summary>
    public float Mass { get; set; }

    public float BrakeForce { get; set; }

    public int InitialDriveGears { get; set; }

    public float DriveInertia { get; set; }

    public float InitialDriveForce { get; set; }

    public float TopSpeed { get; set; }

    public float ClutchChangeRateScaleUpShift { get; set; }

    public float ClutchChangeRateScaleDownShift { get; set; }

    public Vector3 CenterOfMassOffset { get; set; }

    public Vector3 InertiaMultiplier { get; set; }

    public float PercentSubmerged { get; set; }

    public float HandBrakeForce { get; set; }

    public float SteeringLock { get; set; }

    public float TractionCurveMaximum { get; set; }

    public float TractionCurveMinimum { get; set; }

    public float TractionSpringDeltaMaximum { get; set; }

    public float CamberStiffnesss { get; set; }

    public float TractionBiasFront { get; set; }

    public float TractionLossMultiplier { get; set; }

    public float SuspensionForce { get; set; }

    public float SuspensionCompressionDamping { get; set; }

    public float SuspensionReboundDamping { get; set; }

    public float SuspensionUpperLimit { get; set; }

    public float SuspensionLowerLimit { get; set; }

    public float SuspensionRaise { get; set; }

    public float SuspensionBiasFront { get; set; }

    public float AntiRollBarForce { get; set; }

    public float AntiRollBarBiasFront { get; set; }

    public float RollCenterHeightFront { get; set; }

    public float RollCenterHeightRear { get; set; }

    public float CollisionDamageMultiplier { get; set; }

    public float WeaponDamageMultiplier { get; set; }

    public float DeformationDamageMultiplier { get; set; }

    public float EngineDamageMultiplier { get; set; }

    public float PetrolTankVolume { get; set; }

    public float OilVolume { get; set; }

    public float SeatOffsetDistanceX { get; set; }

    public float SeatOffsetDistanceY { get; set; }

    public float SeatOffsetDistanceZ { get; set; }

    public int MonetaryValue { get; set; }

    public uint ModelFlags { get; set; }

    public uint HandlingFlags { get; set; }

    public uint DamageFlags { get; set; }

    public static HandlingData GetByName(string name) => GetByHash(Game.GetHashKey(name));

    /// <summary>
    /// Gets the handling of a vehicle model of the game, its values first from the model's size and top speed; <see langword="null"/> for any other hash.
    /// </summary>
    public static HandlingData GetByHash(uint hash)
    {
        GTA5.ModelInfo model = new Model(hash).Info;
        // A null model info and any non-vehicle kind both return null.
        if (model?.Kind != GTA5.ModelKind.Vehicle) return null;

        lock (ByHash)
        {
            if (!ByHash.TryGetValue(hash, out HandlingData handling))
                ByHash[hash] = handling = new HandlingData(Game.EntityPoolProvider.NewHandle()) { Hash = hash, Mass = model.Width * model.Length * model.Height * 150f, TopSpeed = model.TopSpeed * 3.6f, InitialDriveGears = 6, InitialDriveForce = model.TopSpeed / 200f };
            return handling;
        }
    }

    public bool Equals(IHandleable obj) => obj is HandlingData handling && Equals(handling);

    /// <summary>
    /// Two different instances with the same hash are equal; null is never equal.
    /// </summary>
    public bool Equals(HandlingData obj) => obj is not null && obj.Hash == Hash;

    /// <summary>
    /// Null on the left equals only null on the right.
    /// </summary>
    public static bool operator ==(HandlingData left, HandlingData right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(HandlingData left, HandlingData right) => !(left == right);

    /// <summary>
    /// True only when the cache's entry for this hash is this very instance, not just an equal one.
    /// </summary>
    public bool IsValid() { lock (ByHash) return ByHash.TryGetValue(Hash, out HandlingData handling) && ReferenceEquals(handling, this); }
}
