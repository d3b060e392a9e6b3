namespace Rage
{
	/// <summary>
	/// How the members of one relationship group feel towards another.
	/// </summary>
	public enum Relationship
	{
		Companion = 0,
		Respect = 1,
		Like = 2,
		Neutral = 3,
		Dislike = 4,
		Hate = 5,
		/// <summary>
		/// Pedestrians sits at 255, apart from the 0–5 scale from Companion to Hate.
		/// </summary>
		Pedestrians = 255,
	}
}
