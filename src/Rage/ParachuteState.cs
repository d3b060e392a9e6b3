namespace Rage
{
	/// <summary>
	/// The state of a ped's parachute.
	/// </summary>
	public enum ParachuteState
	{
		/// <summary>
		/// None (-1) means no parachute state; real states start at 0.
		/// </summary>
		None = -1,
		Wearing = 0,
		Deploying = 1,
		Gliding = 2,
		LandingOrFallingToDoom = 3,
	}
}
