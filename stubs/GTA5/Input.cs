// Stands in for the game: the keyboard and mouse state that its window receives, a controller (none is connected
// unless a test connects one), and the table of the controls that a keyboard drives (by the game's control index) with
// the key bound to each; the other controls never fire.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GTA5
{
	public sealed class Input
	{
		private readonly HashSet<Keys> _KeysDown = new HashSet<Keys>();
		private int _WheelDelta;

		public static readonly Dictionary<int, Keys> ControlKeys = new Dictionary<int, Keys>
		{
			[21] = Keys.ShiftKey, // Sprint
			[22] = Keys.Space, // Jump
			[23] = Keys.F, // Enter
			[32] = Keys.W, // MoveUpOnly
			[33] = Keys.S, // MoveDownOnly
			[34] = Keys.A, // MoveLeftOnly
			[35] = Keys.D, // MoveRightOnly
			[36] = Keys.ControlKey, // Duck
			[38] = Keys.E, // Pickup
			[44] = Keys.Q, // Cover
			[45] = Keys.R, // Reload
			[51] = Keys.E, // Context
			[71] = Keys.W, // VehicleAccelerate
			[72] = Keys.S, // VehicleBrake
			[75] = Keys.F, // VehicleExit
			[76] = Keys.Space, // VehicleHandbrake
			[86] = Keys.E, // VehicleHorn
			[199] = Keys.P, // FrontendPause
		};

		public Point MousePosition { get; private set; }

		public MouseButtons MouseButtonsDown { get; private set; }

		/// <summary>
		/// Whether a controller is connected, and the buttons held on it, as the game's button flags.
		/// </summary>
		public bool IsControllerConnected { get; set; }

		public int ControllerButtonsDown { get; set; }

		public void SetKey(Keys key, bool down)
		{
			lock (_KeysDown)
			{
				if (down) _KeysDown.Add(key);
				else _KeysDown.Remove(key);
			}
		}

		public Keys[] GetKeysDown()
		{
			lock (_KeysDown) return new List<Keys>(_KeysDown).ToArray();
		}

		public void MoveMouse(int x, int y) => MousePosition = new Point(x, y);

		public void SetMouseButton(MouseButtons button, bool down) => MouseButtonsDown = down ? MouseButtonsDown | button : MouseButtonsDown & ~button;

		public void ScrollMouse(int delta) => _WheelDelta += delta;

		/// <summary>
		/// Takes the wheel's movement since the last call.
		/// </summary>
		public int TakeMouseWheelDelta()
		{
			int delta = _WheelDelta;
			_WheelDelta = 0;
			return delta;
		}

		/// <summary>
		/// Has a window pass its keys and mouse to this state.
		/// </summary>
		public void Listen(Form window)
		{
			window.KeyPreview = true;
			window.KeyDown += (sender, e) => SetKey(e.KeyCode, true);
			window.KeyUp += (sender, e) => SetKey(e.KeyCode, false);
			window.MouseMove += (sender, e) => MoveMouse(e.X, e.Y);
			window.MouseDown += (sender, e) => SetMouseButton(e.Button, true);
			window.MouseUp += (sender, e) => SetMouseButton(e.Button, false);
			window.MouseWheel += (sender, e) => ScrollMouse(e.Delta);
		}
	}
}
