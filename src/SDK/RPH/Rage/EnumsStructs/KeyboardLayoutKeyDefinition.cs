using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;

namespace Rage;

[Serializable]
public class KeyboardLayoutKeyDefinition
{
    public extern KeyboardLayoutKeyDefinition(Keys key, bool requiresShift, bool requiresControl, bool requiresAlt);

    public extern Keys Key { get; set; }

    public extern bool RequiresShift { get; set; }

    public extern bool RequiresControl { get; set; }

    public extern bool RequiresAlt { get; set; }
}
