// A small working replacement of the GWEN.Net GUI library: what the controls draw with; the program gives its own.
using System.Drawing;

namespace Gwen.Renderer
{
	public abstract class Base
	{
		public Color DrawColor { get; set; } = Color.White;

		public abstract void DrawFilledRect(Rectangle rect);

		public abstract void RenderText(string text, Point position, int size);

		public abstract Size MeasureText(string text, int size);

		public void DrawLinedRect(Rectangle rect)
		{
			DrawFilledRect(new Rectangle(rect.X, rect.Y, rect.Width, 1));
			DrawFilledRect(new Rectangle(rect.X, rect.Bottom - 1, rect.Width, 1));
			DrawFilledRect(new Rectangle(rect.X, rect.Y, 1, rect.Height));
			DrawFilledRect(new Rectangle(rect.Right - 1, rect.Y, 1, rect.Height));
		}
	}
}
