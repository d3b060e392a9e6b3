/*
 * Helmet kinds as single bits, so several can combine in one value.
 */
using System;

namespace Rage;

[Flags]
public enum HelmetTypes
{
    PoliceMotorcycleHelmet = 0x400,
    RegularMotorcycleHelmet = 0x1000,
    FiremanHelmet = 0x4000,
    PilotHeadset = 0x8000,
    PilotHelmet = 0x10000
}
