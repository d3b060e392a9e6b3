using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public class GroupFormation
{
    internal extern GroupFormation(Group group);

    public extern GroupFormationType Type { set; }
    public extern float DistanceToLeader { set; }
    public extern float SprintDistance { set; }

    public extern void ResetSpacing();
}
