using System;

namespace Rage
{
	/// <summary>
	/// The data of an event that happened at a position in the world.
	/// </summary>
	[Serializable]
	public class SpatialEventArgs : EventArgs
	{
		/// <summary>
		/// Position is read-only after construction, and Vector3 is a struct, so handlers get a
		/// copy.
		/// </summary>
		public SpatialEventArgs(Vector3 position)
		{
			Position = position;
		}

		public Vector3 Position { get; }
	}
}
