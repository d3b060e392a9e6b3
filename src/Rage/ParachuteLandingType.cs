namespace Rage
{
	/// <summary>
	/// How a ped landed with its parachute.
	/// </summary>
	public enum ParachuteLandingType
	{
		/// <summary>
		/// None (-1) means no landing; real landing types start at 0.
		/// </summary>
		None = -1,
		Stunt = 0,
		Normal = 1,
		Hard = 2,
		Crash = 3,
	}
}
