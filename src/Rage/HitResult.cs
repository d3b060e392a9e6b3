/*
 * Holds one hit test's outcome: whether it hit, where it hit, the surface normal, the material,
 * and the hit entity's pool handle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace Rage;

public struct HitResult
{
    internal HitResult(bool hit, Vector3 hitPosition, Vector3 hitNormal, uint hitMaterialHash, uint hitEntityHandle) => (Hit, HitPosition, HitNormal, HitMaterial, _HitEntityHandle) = (hit, hitPosition, hitNormal, (MaterialHash)hitMaterialHash, hitEntityHandle);

    private readonly uint _HitEntityHandle;

    public bool Hit { get; }

    public Vector3 HitPosition { get; }

    public Vector3 HitNormal { get; }

    public MaterialHash HitMaterial { get; }

    /// <summary>
    /// Looks the handle up in the entity pool on every read and gives null when that yields no
    /// Entity.
    /// </summary>
    public Entity HitEntity { [HandleProcessCorruptedStateExceptions] get => Game.EntityPoolProvider.Get(_HitEntityHandle) as Entity; }
}
