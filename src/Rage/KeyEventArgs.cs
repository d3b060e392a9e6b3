/*
 * Event data for one key changing state: which key, and whether it went down; IsUp is the
 * negation.
 */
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
    internal KeyEventArgs(Keys key, bool isDown) => (Key, IsDown) = (key, isDown);

    public Keys Key { get; }

    public bool IsDown { get; }

    public bool IsUp => !IsDown;
}
