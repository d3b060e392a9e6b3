using System.Drawing;

namespace Rage
{
	/// <summary>
	/// The state of the mouse in the game window at one frame.
	/// </summary>
	public class MouseState
	{
		/// <summary>
		/// An immutable snapshot; Position is rebuilt from X and Y on every read.
		/// </summary>
		internal MouseState(int x, int y, bool isLeftButtonDown, bool isRightButtonDown, bool isMiddleButtonDown, int mouseWheelDelta)
		{
			X = x;
			Y = y;
			IsLeftButtonDown = isLeftButtonDown;
			IsRightButtonDown = isRightButtonDown;
			IsMiddleButtonDown = isMiddleButtonDown;
			MouseWheelDelta = mouseWheelDelta;
		}

		public int X { get; }

		public int Y { get; }

		public Point Position => new Point(X, Y);

		public bool IsLeftButtonDown { get; }

		public bool IsRightButtonDown { get; }

		public bool IsMiddleButtonDown { get; }

		public int MouseWheelDelta { get; }
	}
}
