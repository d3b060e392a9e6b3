using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Rage;

[Serializable]
public class KeyEventArgs : EventArgs
{
    internal extern KeyEventArgs(Keys key, bool isDown);

    public extern Keys Key { get; }

    public extern bool IsDown { get; }

    public extern bool IsUp { get; }
}
