using System;
using System.Runtime.CompilerServices;

namespace Rage;

public static class InternetTime
{
    public static extern bool CanAccess { get; }

    public static extern TimeSpan TimeSinceLastAccess { get; }

    public static extern DateTime LastTime { get; }

    public static extern DateTime GetCurrentDateTime();
}
