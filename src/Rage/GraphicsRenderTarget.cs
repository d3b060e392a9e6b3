namespace Rage
{
	/// <summary>
	/// Represents information of a graphics render target.
	/// </summary>
	public struct GraphicsRenderTarget
	{
		/// <summary>
		/// Gets the pointer to the D3D11 device of the render target.
		/// </summary>
		public nint Device;

		/// <summary>
		/// Gets the pointer to the D3D11 device context of the render target.
		/// </summary>
		public nint Context;

		/// <summary>
		/// Gets the pointer to the D3D11 texture of the render target.
		/// </summary>
		public nint Texture;

		/// <summary>
		/// Gets the pointer to the D3D11 render target view of the render target.
		/// </summary>
		public nint RenderTargetView;

		/// <summary>
		/// Gets the width of the render target in pixels.
		/// </summary>
		public int Width;

		/// <summary>
		/// Gets the height of the render target in pixels.
		/// </summary>
		public int Height;

		/// <summary>
		/// Gets the format of the render target (a DXGI_FORMAT enum element cast to the <see cref="T:System.Int32" /> type).
		/// </summary>
		public int Format;

		/// <summary>
		/// Gets whether the render target was created with "the enhanced presenter".
		/// </summary>
		public bool IsEnhanced;

		/// <summary>
		/// Gets whether the render target is the FSR3/UI (OverlayBuffer) composition target.
		/// </summary>
		public bool IsFsr3UiComposition;
	}
}
