/*
 * A snapshot of the keyboard taken from Hook at construction: the keys down now, the keys newly
 * pressed since the previous state, and the keys released since then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;

namespace Rage;

[Serializable]
public class KeyboardState
{
    public KeyboardState()
    {
        AllKeys = new List<Keys>(Hook.KeysDown);
        // Example: down before {A, C} and down now {A, B} gives pressed {B} and released {C}.
        PressedKeys = AllKeys.Where(key => !Hook.KeysDownBefore.Contains(key)).ToList();
        ReleasedKeys = Hook.KeysDownBefore.Where(key => !AllKeys.Contains(key)).ToList();
    }

    public ICollection<Keys> AllKeys { get; }

    public ICollection<Keys> PressedKeys { get; }

    public ICollection<Keys> ReleasedKeys { get; }

    /// <summary>
    /// True if the generic, left or right code is down.
    /// </summary>
    public bool IsControlDown => IsDown(Keys.ControlKey) || IsDown(Keys.LControlKey) || IsDown(Keys.RControlKey);

    public bool IsShiftDown => IsDown(Keys.ShiftKey) || IsDown(Keys.LShiftKey) || IsDown(Keys.RShiftKey);

    public bool IsAltDown => IsDown(Keys.Menu) || IsDown(Keys.LMenu) || IsDown(Keys.RMenu);

    public bool IsCapsLockDown => IsDown(Keys.CapsLock);

    public bool IsDown(Keys key) => AllKeys.Contains(key);

    public bool IsUp(Keys key) => !IsDown(key);
}
