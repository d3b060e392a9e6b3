/*
 * Formation kinds, numbered 0, 1 and 3, with no 2.
 */
namespace Rage;

public enum GroupFormationType
{
    None = 0,
    Circle = 1,
    Line = 3
}
