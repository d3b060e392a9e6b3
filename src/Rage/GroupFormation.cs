/*
 * Formation settings for a group: type None, leader distance 3 and sprint distance 10 at creation;
 * ResetSpacing restores only the two distances.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public class GroupFormation
{
    internal GroupFormation(Group group) => (Group, Type, DistanceToLeader, SprintDistance) = (group, GroupFormationType.None, 3f, 10f);

    internal Group Group { get; }

    public GroupFormationType Type { set; internal get; }
    public float DistanceToLeader { set; internal get; }
    public float SprintDistance { set; internal get; }

    public void ResetSpacing() => (DistanceToLeader, SprintDistance) = (3f, 10f);
}
