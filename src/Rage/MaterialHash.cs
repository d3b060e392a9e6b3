namespace Rage
{
	/// <summary>
	/// The material of a surface, by the joaat hash of its name.
	/// </summary>
	public enum MaterialHash : uint
	{
		/// <summary>
		/// Each value is the joaat hash of the material's name; None is zero.
		/// </summary>
		None = 0,
		Tarmac = 0x0DD8089A,
		CarMetal = 0x083F9467,
		Flesh = 0x165C5067,
		Concrete = 0x9C3F221D,
	}
}
