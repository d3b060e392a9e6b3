using System;
using System.Runtime.CompilerServices;

namespace Rage
{
	/// <summary>
	/// Provides data for the <see cref="E:Rage.Game.FrameRender" /> and <see cref="E:Rage.Game.RawFrameRender" /> events.
	/// </summary>
	[Serializable]
	public sealed class GraphicsEventArgs : EventArgs
	{
		public GraphicsEventArgs(Graphics graphics)
		{
			Graphics = graphics;
		}

		/// <summary>
		/// Gets the draw context for the current frame. This instance can be directly used for making graphics calls.
		/// </summary>
		public Graphics Graphics
		{
			// Get-only and set once in the constructor, so every handler sees the same context.
			get;
		}
	}
}
