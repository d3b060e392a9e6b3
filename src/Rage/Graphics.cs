using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rage
{
	/// <summary>
	/// Provides functionality for drawing custom graphics in <see cref="E:Rage.Game.FrameRender" /> and <see cref="E:Rage.Game.RawFrameRender" />.
	/// </summary>
	[Serializable]
	public sealed class Graphics
	{
		internal Graphics([MarshalAs(UnmanagedType.U1)] bool callDirectly)
		{
		}

		/// <summary>
		/// Draws a rectangle on the screen.
		/// </summary>
		/// <param name="rectangle">A <see cref="T:System.Drawing.RectangleF" /> with the position and size.</param>
		/// <param name="color">A <see cref="T:System.Drawing.Color" /> with the color.</param>
		/// <exception cref="T:System.ArgumentValidationException">At least one argument is outside the valid range.</exception>
		public void DrawRectangle(RectangleF rectangle, Color color)
		{
			// The call is only queued here, not drawn. The kind goes as its int value and the
			// rectangle and color follow as boxed arguments in this order.
			AddDrawCall(GraphicsDrawCall.DrawRectangle, rectangle, color);
		}

		/// <summary>
		/// Draws a text on the screen.
		/// </summary>
		/// <param name="text">A <see cref="T:System.String" /> with the text.</param>
		/// <param name="fontName">A <see cref="T:System.String" /> with the font name.</param>
		/// <param name="fontSize">A <see cref="T:System.Single" /> with the font size.</param>
		/// <param name="position">A <see cref="T:System.Drawing.PointF" /> with the position.</param>
		/// <param name="color">A <see cref="T:System.Drawing.Color" /> with the color.</param>
		/// <param name="clipRectangle">A <see cref="T:System.Drawing.RectangleF" /> with the clipping bounds, or <see cref="F:System.Drawing.RectangleF.Empty" /> to disable this feature.</param>
		/// <exception cref="T:System.ArgumentValidationException">At least one argument is outside the valid range.</exception>
		/// <exception cref="T:System.FormatException">The mandatory <paramref name="fontName" /> is not found in the font library.</exception>
		public void DrawText(string text, string fontName, float fontSize, PointF position, Color color, RectangleF clipRectangle)
		{
			// The font is checked before anything is queued, so an unknown name throws at the call
			// site and leaves no draw call behind.
			CheckFont(fontName);
			// A clipping rectangle selects the DrawTextClipping kind and sends six arguments. The
			// overload without one uses DrawText with five.
			AddDrawCall(GraphicsDrawCall.DrawTextClipping, text, fontName, fontSize, position, color, clipRectangle);
		}

		/// <summary>
		/// Draws a text on the screen.
		/// </summary>
		/// <param name="text">A <see cref="T:System.String" /> with the text.</param>
		/// <param name="fontName">A <see cref="T:System.String" /> with the font name.</param>
		/// <param name="fontSize">A <see cref="T:System.Single" /> with the font size.</param>
		/// <param name="position">A <see cref="T:System.Drawing.PointF" /> with the position.</param>
		/// <param name="color">A <see cref="T:System.Drawing.Color" /> with the color.</param>
		/// <exception cref="T:System.ArgumentValidationException">At least one argument is outside the valid range.</exception>
		/// <exception cref="T:System.FormatException">The mandatory <paramref name="fontName" /> is not found in the font library.</exception>
		public void DrawText(string text, string fontName, float fontSize, PointF position, Color color)
		{
			// This runs the same check as the clipping overload, so both throw FormatException for
			// an unknown font before queuing.
			CheckFont(fontName);
			AddDrawCall(GraphicsDrawCall.DrawText, text, fontName, fontSize, position, color);
		}

		/// <summary>
		/// Draws a straight line on the screen.
		/// </summary>
		/// <param name="start">A <see cref="T:Rage.Vector2" /> with the starting position.</param>
		/// <param name="end">A <see cref="T:Rage.Vector2" /> with the ending position.</param>
		/// <param name="color">A <see cref="T:System.Drawing.Color" /> with the color.</param>
		public void DrawLine(Vector2 start, Vector2 end, Color color)
		{
			// The Vector2 ends are turned into PointF here. The queued call carries only the X and
			// Y of each end.
			AddDrawCall(GraphicsDrawCall.DrawLine, new PointF(start.X, start.Y), new PointF(end.X, end.Y), color);
		}

		/// <summary>
		/// Draws a filled circle on the screen.
		/// </summary>
		/// <param name="position">A <see cref="T:Rage.Vector2" /> with the position.</param>
		/// <param name="radius">A <see cref="T:System.Single" /> with the body radius.</param>
		/// <param name="color">A <see cref="T:System.Drawing.Color" /> with the color.</param>
		public void DrawFilledCircle(Vector2 position, float radius, Color color)
		{
			// The centre is passed as a PointF and the radius as is. Filled and bordered circles
			// differ only in the draw-call kind.
			AddDrawCall(GraphicsDrawCall.DrawFilledCircle, new PointF(position.X, position.Y), radius, color);
		}

		/// <summary>
		/// Draws a bordered circle on the screen.
		/// </summary>
		/// <param name="position">A <see cref="T:Rage.Vector2" /> with the position.</param>
		/// <param name="radius">A <see cref="T:System.Single" /> with the body radius.</param>
		/// <param name="color">A <see cref="T:System.Drawing.Color" /> with the color.</param>
		public void DrawCircle(Vector2 position, float radius, Color color)
		{
			AddDrawCall(GraphicsDrawCall.DrawCircle, new PointF(position.X, position.Y), radius, color);
		}

		/// <summary>
		/// Draws a procedural texture from a .NET Framework <see cref="T:System.Drawing.Bitmap" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="bitmap">A <see cref="T:System.Drawing.Bitmap" /> object containing a procedural texture.</param>
		/// <param name="stride">Number of <see cref="T:System.Drawing.Imaging.PixelFormat.Format32bppArgb" /> wide pixels so draw horizontally.</param>
		/// <param name="scan0">Pointer to the first pixel of the bitmap.</param>
		/// <param name="x">A <see cref="T:System.Single" /> with the X position.</param>
		/// <param name="y">A <see cref="T:System.Single" /> with the Y position.</param>
		/// <param name="width">A <see cref="T:System.Single" /> with the target width.</param>
		/// <param name="height">A <see cref="T:System.Single" /> with the target height.</param>
		/// <remarks>
		/// 	<para>To access the pixel buffer of the <see cref="T:System.Drawing.Bitmap" /> directly you can use <see cref="M:System.Drawing.Bitmap.LockBits(System.Drawing.Rectangle,System.Drawing.Imaging.ImageLockMode,System.Drawing.Imaging.PixelFormat)" />.</para>
		/// 	<para>You can manipulate textures in real-time if you already have a <see cref="T:Rage.Texture" /> instance. To do so, simply call <see cref="M:Rage.Graphics.DrawTexture(System.Drawing.Bitmap,System.Int32,System.IntPtr,System.Single,System.Single,System.Single,System.Single)" /> every frame with the same <see cref="T:System.Drawing.Bitmap" />.</para>
		/// 	<para>Procedural textures generated from C# remain correct if the render target is in a different resolution (the X/Y positioning is computed in a matching aspect ratio with whatever aspect mode has been selected).</para>
		/// </remarks>
		public void DrawTexture(Bitmap bitmap, int stride, IntPtr scan0, float x, float y, float width, float height)
		{
			// The source rectangle 0,0,1,1 selects the whole bitmap in normalized texture
			// coordinates.
			AddDrawCall(GraphicsDrawCall.DrawTexture, bitmap, new RectangleF(x, y, width, height), new RectangleF(0f, 0f, 1f, 1f));
		}

		/// <summary>
		/// Draws a procedural texture from a <see cref="T:Rage.Texture" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="texture">A <see cref="T:Rage.Texture" /> object containing a procedural texture; 
		/// Use <see cref="M:Rage.Game.CreateTextureFromFile(System.String)" /> to obtain a valid <see cref="T:Rage.Texture" /> instance.</param>
		/// <param name="position">A <see cref="T:Rage.Vector2" /> containing the position of the center of the texture in screen space; local position in world space.</param>
		/// <param name="positionOrigin">A <see cref="T:Rage.Vector2" /> containing the position <paramref name="position" /> represents as a part of the texture (normalized for both X and Y axis).</param>
		/// <param name="size">A <see cref="T:Rage.Vector2" /> containing the scale of the texture.</param>
		/// <param name="u1">A float value containing the left U (horizontal) coordinate.</param>
		/// <param name="v1">A float value containing the top V (vertical) coordinate.</param>
		/// <param name="u2">A float value containing the right U (horizontal) coordinate.</param>
		/// <param name="v2">A float value containing the bottom V (vertical) coordinate.</param>
		/// <param name="rotation">A float value containing the normalized Z rotation around the
		/// texture (not screen), matching what GTA V requires as input.</param>
		/// <param name="rotationOrigin">A <see cref="T:Rage.Vector2" /> containing the origin of the texture rotation (normalized for both X and Y axis).</param>
		public void DrawTexture(Texture texture, Vector2 position, Vector2 positionOrigin, Vector2 size, float u1, float v1, float u2, float v2, float rotation, Vector2 rotationOrigin)
		{
			// The rotation is normalized: 1 is a whole turn.
			var destination = new RectangleF(position.X - positionOrigin.X * size.X, position.Y - positionOrigin.Y * size.Y, size.X, size.Y);
			// The rotation origin is made absolute from the destination's corner. For example, a
			// destination at (80,40) sized 40×20 with rotationOrigin (0.5,0.5) gives (100,50).
			var origin = new PointF(destination.X + rotationOrigin.X * size.X, destination.Y + rotationOrigin.Y * size.Y);
			// Turns become degrees here, so 0.25 is sent as 90. FromLTRB gives a source width of
			// u2 − u1 and a height of v2 − v1. For example, (0,0,0.5,1) picks the left half.
			AddDrawCall(GraphicsDrawCall.DrawTextureRotated, texture.Bitmap, destination, RectangleF.FromLTRB(u1, v1, u2, v2), rotation * 360f, origin);
		}

		/// <summary>
		/// Draws a procedural texture from a <see cref="T:Rage.Texture" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="texture">A <see cref="T:Rage.Texture" /> object containing a procedural texture;
		/// Use <see cref="M:Rage.Game.CreateTextureFromFile(System.String)" /> to obtain a valid <see cref="T:Rage.Texture" /> instance.</param>
		/// <param name="position">A <see cref="T:Rage.Vector2" /> containing the position of the center of the texture in screen space; local position in world space.</param>
		/// <param name="size">A <see cref="T:Rage.Vector2" /> containing the scale of the texture.</param>
		/// <param name="u1">A float value containing the left U (horizontal) coordinate.</param>
		/// <param name="v1">A float value containing the top V (vertical) coordinate.</param>
		/// <param name="u2">A float value containing the right U (horizontal) coordinate.</param>
		/// <param name="v2">A float value containing the bottom V (vertical) coordinate.</param>
		/// <param name="rotation">A float value containing the normalized Z rotation around the
		/// texture (not screen), matching what GTA V requires as input.</param>
		/// <param name="rotationOrigin">A <see cref="T:Rage.Vector2" /> containing the origin of the texture rotation (normalized for both X and Y axis).</param>
		public void DrawTexture(Texture texture, Vector2 position, Vector2 size, float u1, float v1, float u2, float v2, float rotation, Vector2 rotationOrigin)
		{
			// An origin of (0.5,0.5) makes position the texture's centre. For example, position
			// (100,50) with size (40,20) puts the top-left corner at (80,40).
			DrawTexture(texture, position, new Vector2(0.5f, 0.5f), size, u1, v1, u2, v2, rotation, rotationOrigin);
		}

		/// <summary>
		/// Draws a procedural texture from a <see cref="T:Rage.Texture" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="texture">A <see cref="T:Rage.Texture" /> object containing a procedural texture; 
		/// Use <see cref="M:Rage.Game.CreateTextureFromFile(System.String)" /> to obtain a valid <see cref="T:Rage.Texture" /> instance.</param>
		/// <param name="position">A <see cref="T:Rage.Vector2" /> containing the position of the center of the texture in screen space; local position in world space.</param>
		/// <param name="size">A <see cref="T:Rage.Vector2" /> containing the scale of the texture.</param>
		/// <param name="u1">A float value containing the left U (horizontal) coordinate.</param>
		/// <param name="v1">A float value containing the top V (vertical) coordinate.</param>
		/// <param name="u2">A float value containing the right U (horizontal) coordinate.</param>
		/// <param name="v2">A float value containing the bottom V (vertical) coordinate.</param>
		/// <param name="rotation">A float value containing the normalized Z rotation around the
		/// texture (not screen), matching what GTA V requires as input.</param>
		public void DrawTexture(Texture texture, Vector2 position, Vector2 size, float u1, float v1, float u2, float v2, float rotation)
		{
			// When no rotation origin is given, the texture turns about its own centre.
			DrawTexture(texture, position, size, u1, v1, u2, v2, rotation, new Vector2(0.5f, 0.5f));
		}

		/// <summary>
		/// Draws a procedural texture from a <see cref="T:Rage.Texture" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="texture">A <see cref="T:Rage.Texture" /> object containing a procedural texture; 
		/// Use <see cref="M:Rage.Game.CreateTextureFromFile(System.String)" /> to obtain a valid <see cref="T:Rage.Texture" /> instance.</param>
		/// <param name="position">A <see cref="T:Rage.Vector2" /> containing the position of the center of the texture in screen space; local position in world space.</param>
		/// <param name="u1">A float value containing the left U (horizontal) coordinate.</param>
		/// <param name="v1">A float value containing the top V (vertical) coordinate.</param>
		/// <param name="u2">A float value containing the right U (horizontal) coordinate.</param>
		/// <param name="v2">A float value containing the bottom V (vertical) coordinate.</param>
		/// <param name="rotation">A float value containing the normalized Z rotation around the
		/// texture (not screen), matching what GTA V requires as input.</param>
		public void DrawTexture(Texture texture, Vector2 position, float u1, float v1, float u2, float v2, float rotation)
		{
			// The texture's Width and Height become the drawn size, so the image is drawn at its
			// own size, centred on position.
			DrawTexture(texture, position, new Vector2(texture.Size.Width, texture.Size.Height), u1, v1, u2, v2, rotation);
		}

		/// <summary>
		/// Draws a procedural texture from a <see cref="T:Rage.Texture" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="texture">A <see cref="T:Rage.Texture" /> object containing a procedural texture;
		/// Use <see cref="M:Rage.Game.CreateTextureFromFile(System.String)" /> to obtain a valid <see cref="T:Rage.Texture" /> instance.</param>
		/// <param name="rectangle">A <see cref="T:System.Drawing.RectangleF" /> containing draw area of the texture.</param>
		/// <param name="u1">A float value containing the left U (horizontal) coordinate.</param>
		/// <param name="v1">A float value containing the top V (vertical) coordinate.</param>
		/// <param name="u2">A float value containing the right U (horizontal) coordinate.</param>
		/// <param name="v2">A float value containing the bottom V (vertical) coordinate.</param>
		public void DrawTexture(Texture texture, RectangleF rectangle, float u1, float v1, float u2, float v2)
		{
			// The unrotated DrawTexture kind is used here, and the rectangle is the destination as
			// given. Nothing is recentred from an origin.
			AddDrawCall(GraphicsDrawCall.DrawTexture, texture.Bitmap, rectangle, RectangleF.FromLTRB(u1, v1, u2, v2));
		}

		/// <summary>
		/// Draws a procedural texture from a <see cref="T:Rage.Texture" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="texture">A <see cref="T:Rage.Texture" /> object containing a procedural texture; 
		/// Use <see cref="M:Rage.Game.CreateTextureFromFile(System.String)" /> to obtain a valid <see cref="T:Rage.Texture" /> instance.</param>
		/// <param name="rectangle">A <see cref="T:System.Drawing.RectangleF" /> containing draw area of the texture.</param>
		public void DrawTexture(Texture texture, RectangleF rectangle)
		{
			// The UV range 0,0 to 1,1 draws the whole texture stretched over the rectangle.
			DrawTexture(texture, rectangle, 0f, 0f, 1f, 1f);
		}

		/// <summary>
		/// Draws a procedural texture from a <see cref="T:Rage.Texture" /> to the screen or inside of the game world.
		/// </summary>
		/// <param name="texture">A <see cref="T:Rage.Texture" /> object containing a procedural texture; 
		/// Use <see cref="M:Rage.Game.CreateTextureFromFile(System.String)" /> to obtain a valid <see cref="T:Rage.Texture" /> instance.</param>
		/// <param name="x">A float value with the X coordinate.</param>
		/// <param name="y">A float value with the Y coordinate.</param>
		/// <param name="width">A float value with the  texture width.</param>
		/// <param name="height">A float value with the  texture height.</param>
		public void DrawTexture(Texture texture, float x, float y, float width, float height)
		{
			// The four values become a top-left rectangle and are not centred like the position
			// overloads.
			DrawTexture(texture, new RectangleF(x, y, width, height));
		}

		/// <summary>
		/// Measures the width and height of a text message if rendered at runtime.
		/// </summary>
		/// <param name="text">A <see cref="T:System.String" /> with the text.</param>
		/// <param name="fontName">A <see cref="T:System.String" /> with the font name.</param>
		/// <param name="fontSize">A <see cref="T:System.Single" /> with the font size.</param>
		/// <remarks>
		/// <para>This method is quick and suitable for use within <see cref="E:Rage.Game.FrameRender" /> or <see cref="E:Rage.Game.RawFrameRender" />.</para>
		/// <para>While this method accounts for kerning (since the game may use antialiasing), it does not account for hinting (alignment of characters to the nearest pixel). Therefore, the value returned may be not be quite accurate if the code is immediately rendered afterwards using <see cref="M:Rage.Graphics.DrawText(System.String,System.String,System.Single,System.Drawing.PointF,System.Drawing.Color)" />.</para>
		/// </remarks>
		public static SizeF MeasureText(string text, string fontName, float fontSize)
		{
			// This only measures and queues nothing, so it is static and needs no Graphics
			// instance.
			return GTA5.Screen.MeasureText(text, fontName, fontSize);
		}

		/// <summary>
		/// Gets a pointer to the game's D3D11 swap chain for the main window of the current process.
		/// </summary>
		/// <returns><see cref="T:System.IntPtr" /> that represents a pointer to the game's D3D11 swap chain for the main window of the current process.</returns>
		public static nint GetSwapChain()
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Gets the D3D11 device of the game.
		/// </summary>
		/// <returns>The pointer to the game's underlying D3D11 device.</returns>
		public static nint GetDevice()
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Gets information about the game's current render target used for presenting.
		/// </summary>
		/// <param name="target">The <see cref="T:Rage.GraphicsRenderTarget" /> struct containing information about the game's current render target.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool TryGetRenderTarget(out GraphicsRenderTarget target)
		{
			// The stand-in game has no D3D11 device, so none is got; the window gives the size and format: DXGI_FORMAT_R8G8B8A8_UNORM (28).
			target = new GraphicsRenderTarget { Device = GetDevice(), Texture = GetSwapChain(), Width = Game.Resolution.Width, Height = Game.Resolution.Height, Format = 28 };
			// Only the device pointer decides the result. Width, height and format are filled in
			// on either outcome, so a caller that gets false still has the size.
			return target.Device != IntPtr.Zero;
		}

		/// <summary>
		/// Internal use only.
		/// </summary>
		/// <summary>
		/// Throws, as <see cref="DrawText(string, string, float, PointF, Color)"/> promises, for a font that the game's screen can't find.
		/// </summary>
		/// <exception cref="FormatException"><paramref name="fontName"/> is not found in the font library.</exception>
		private static void CheckFont(string fontName)
		{
			// Lookup works by creating a throwaway font at size 1. Only ArgumentException is taken
			// to mean the name is unknown.
			try
			{
				// The font is disposed at once because it is created just to test the name and is
				// never drawn with.
				GTA5.Screen.CreateFont(fontName, 1f).Dispose();
			}
			catch (ArgumentException exception)
			{
				// The first exception is kept as the inner exception. Any exception other than
				// ArgumentException passes through unchanged.
				throw new FormatException($"The font \"{fontName}\" is not found in the font library.", exception);
			}
		}

		/// <summary>
		/// Arguments arrive as a params array, so value types such as Color and RectangleF are
		/// boxed here.
		/// </summary>
		protected void AddDrawCall(GraphicsDrawCall drawCall, params object[] arguments)
		{
			// The enum is sent as its int value.
			Hook.Process.Screen.Add((int)drawCall, arguments);
		}
	}
}
