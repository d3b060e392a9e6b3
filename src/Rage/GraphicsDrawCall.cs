namespace Rage
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	public enum GraphicsDrawCall
	{
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawRectangle = 0,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawText = 1,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawTextClipping = 2,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawTexture = 3,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawLine = 4,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawFilledCircle = 5,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawCircle = 6,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawTextureVertices = 7,
		/// <summary>
		/// Internal use only.
		/// </summary>
		DrawTextureRotated = 8
	}
}
