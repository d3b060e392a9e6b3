// A small working replacement of the GWEN.Net GUI library: the skin that a canvas draws its controls with.
using System.Drawing;

namespace Gwen.Skin
{
	public class Base
	{
		public Base(Renderer.Base renderer)
		{
			Renderer = renderer;
		}

		public Renderer.Base Renderer { get; }

		public Color WindowColor { get; set; } = Color.FromArgb(230, 45, 45, 48);

		public Color TitleColor { get; set; } = Color.FromArgb(255, 0, 122, 204);

		public Color ButtonColor { get; set; } = Color.FromArgb(255, 80, 80, 86);

		public Color TextColor { get; set; } = Color.White;

		public int TextSize { get; set; } = 14;
	}
}
