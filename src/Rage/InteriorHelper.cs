/*
 * Six static switches for interior and map states, kept as plain auto-properties; all start false
 * except the ranch one, which starts true.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public static class InteriorHelper
{
    public static bool IsSandyShoresSheriffStationInteriorEnabled { get; set; }

    public static bool IsPillboxHillMedicalCenterInteriorEnabled { get; set; }

    public static bool IsMazeBankArenaInteriorEnabled { get; set; }

    public static bool IsDarnellBrosGarnerFactoryInteriorEnabled { get; set; }

    public static bool IsTheONeilRanchIntact { get; set; } = true;

    public static bool IsCoronerInteriorEnabled { get; set; }
}
