namespace Rage
{
	/// <summary>
	/// The material of a surface, by the joaat hash of its name.
	/// </summary>
	public enum MaterialHash : uint
	{
		None = 0,
	}
}
