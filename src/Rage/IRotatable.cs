/*
 * Orientation as a quaternion, a rotator or a direction, and facing a point or an object; any use
 * of the obsolete Quaternion member is a compile error.
 */
namespace Rage;

using System;
using System.Runtime.CompilerServices;
using System.Security;

public interface IRotatable
{
    [Obsolete("Use Orientation instead. This property will be removed in a future update.", true)]
    Quaternion Quaternion { get; set; }

    Quaternion Orientation { get; set; }

    Rotator Rotation { get; set; }

    Vector3 Direction { get; set; }

    void Face(Vector3 position);

    void Face(ISpatial spatialObject);
}
