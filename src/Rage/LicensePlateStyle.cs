/*
 * Plate styles by number; the three BlueOnWhite styles are 0, 3 and 4.
 */
namespace Rage;

public enum LicensePlateStyle
{
    BlueOnWhite2 = 0,
    YellowOnBlack = 1,
    YellowOnBlue = 2,
    BlueOnWhite1 = 3,
    BlueOnWhite3 = 4,
    NorthYankton = 5,
}
