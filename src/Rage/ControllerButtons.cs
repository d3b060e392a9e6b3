/*
 * Controller buttons as bit flags that can be combined; for example, A | B is 12288, and no member
 * uses 1024 or 2048.
 */
using System;
using Rage.Native;
namespace Rage
{
    [Flags]
    public enum ControllerButtons
    {
        None = 0,
        DPadUp = 1,
        DPadDown = 2,
        DPadLeft = 4,
        DPadRight = 8,
        Start = 16,
        Back = 32,
        LeftThumb = 64,
        RightThumb = 128,
        LeftShoulder = 256,
        RightShoulder = 512,
        A = 4096,
        B = 8192,
        X = 16384,
        Y = 32768,
    }
}
