namespace Rage
{
	/// <summary>
	/// Two-dimensional vectors represent axes within the game.
	/// An axis is the representation of direction a given property may be extended upon.
	/// This enumeration provides the named indices of the axes.
	/// </summary>
	public enum Axis : int
	{
		/// <summary>
		/// X-axis, or right.
		/// </summary>
		X = 0,
		/// <summary>
		/// Y-axis, or forward.
		/// </summary>
		Y = 1,
		/// <summary>
		/// Z-axis, or top.
		/// </summary>
		Z = 2,
	}
}
