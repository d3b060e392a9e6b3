using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public static class InteriorHelper
{
    public static extern bool IsSandyShoresSheriffStationInteriorEnabled { get; set; }

    public static extern bool IsPillboxHillMedicalCenterInteriorEnabled { get; set; }

    public static extern bool IsMazeBankArenaInteriorEnabled { get; set; }

    public static extern bool IsDarnellBrosGarnerFactoryInteriorEnabled { get; set; }

    public static extern bool IsTheONeilRanchIntact { get; set; }

    public static extern bool IsCoronerInteriorEnabled { get; set; }
}
