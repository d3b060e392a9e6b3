using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace Rage;

public struct HitResult
{
    internal extern HitResult(bool hit, Vector3 hitPosition, Vector3 hitNormal, uint hitMaterialHash, uint hitEntityHandle);

    public extern bool Hit { get; }

    public extern Vector3 HitPosition { get; }

    public extern Vector3 HitNormal { get; }

    public extern MaterialHash HitMaterial { get; }

    public extern Entity HitEntity { [HandleProcessCorruptedStateExceptions] get; }
}
