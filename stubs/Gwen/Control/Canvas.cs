// A small working replacement of the GWEN.Net GUI library: the root control, drawn with a skin.
namespace Gwen.Control
{
	public class Canvas : Base
	{
		public Canvas(Skin.Base skin) : base(null)
		{
			Skin = skin;
		}

		public Skin.Base Skin { get; }

		/// <summary>
		/// Draws every shown control of the canvas with its skin's renderer.
		/// </summary>
		public void RenderCanvas() => DoRender(Skin);

		/// <summary>
		/// Passes a press of the left mouse button at a point of the canvas to the control there.
		/// </summary>
		/// <returns>Whether a control took the press.</returns>
		public bool Input_MouseButton(int x, int y)
		{
			Base control = GetControlAt(x, y);
			control?.OnMouseClicked();
			return control != null;
		}
	}
}
