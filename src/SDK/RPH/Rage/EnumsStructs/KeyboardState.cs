using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;

namespace Rage;

[Serializable]
public class KeyboardState
{
    public extern KeyboardState();

    public extern ICollection<Keys> AllKeys { get; }

    public extern ICollection<Keys> PressedKeys { get; }

    public extern ICollection<Keys> ReleasedKeys { get; }

    public extern bool IsControlDown { get; }

    public extern bool IsShiftDown { get; }

    public extern bool IsAltDown { get; }

    public extern bool IsCapsLockDown { get; }

    public extern bool IsDown(Keys key);

    public extern bool IsUp(Keys key);
}
