/*
 * Vehicle-leaving options as bits that combine with bitwise or.
 */
using System;

namespace Rage;

[Flags]
public enum LeaveVehicleFlags : uint
{
    None = 0u,
    WarpOut = 16u,   // 0x00000010,
    LeaveDoorOpen = 256u,   // 0x00000100,
    BailOut = 4096u   // 0x00001000
}
