/*
 * Gives names to integer camera state codes; some values in between have no name.
 */
using Rage.Native;
namespace Rage
{
    public enum CameraState
    {
        Reset = 0,
        ZoomOut = 1,
        Freeze = 2,
        Reset_2 = 3,
        Normal = 6,
        TopDown45Degrees = 11,
    }
}
