/*
 * The key and the Shift, Control and Alt states that type one special key; KeyboardLayoutCustom
 * matches all three flags exactly, so false means that modifier must be up.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;

namespace Rage;

[Serializable]
public class KeyboardLayoutKeyDefinition
{
    public KeyboardLayoutKeyDefinition(Keys key, bool requiresShift, bool requiresControl, bool requiresAlt) => (Key, RequiresShift, RequiresControl, RequiresAlt) = (key, requiresShift, requiresControl, requiresAlt);

    public Keys Key { get; set; }

    public bool RequiresShift { get; set; }

    public bool RequiresControl { get; set; }

    public bool RequiresAlt { get; set; }
}
