/*
 * Which plates a vehicle carries, by number; None is 3, not 0.
 */
namespace Rage;

public enum LicensePlateType
{
    FrontAndRearPlates = 0,
    FrontPlates = 1,
    RearPlates = 2,
    None = 3,
}
