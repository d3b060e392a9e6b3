using System;
using System.Drawing;

namespace Rage
{
	/// <summary>
	/// A texture that <see cref="Graphics"/> draws, loaded from an image file.
	/// </summary>
	public sealed class Texture
	{
		/// <summary>
		/// Keeps the bitmap it is given; Size reads it on every call.
		/// </summary>
		internal Texture(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}

		internal Bitmap Bitmap { get; }

		public Size Size => Bitmap.Size;
	}
}
