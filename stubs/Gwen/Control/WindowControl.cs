// A small working replacement of the GWEN.Net GUI library: a window with a caption.
using System.Drawing;

namespace Gwen.Control
{
	/// <summary>
	/// Unlike the GWEN.Net window, this stub has no close button, can't be dragged by its title,
	/// and only stores IsModal without blocking input elsewhere.
	/// </summary>
	public class WindowControl : Base
	{
		private const int TitleHeight = 24;

		public WindowControl(Base parent, string caption, bool modal) : base(parent)
		{
			Caption = caption;
			IsModal = modal;
			if (parent != null) SetSize(parent.Width, parent.Height);
		}

		public string Caption
		{
			get => Text;
			set => Text = value;
		}

		public bool IsModal { get; }

		protected override Point ChildOffset => new Point(0, TitleHeight);

		protected override void Render(Skin.Base skin)
		{
			Rectangle bounds = CanvasBounds;
			skin.Renderer.DrawColor = skin.WindowColor;
			skin.Renderer.DrawFilledRect(bounds);
			skin.Renderer.DrawColor = skin.TitleColor;
			skin.Renderer.DrawFilledRect(new Rectangle(bounds.X, bounds.Y, bounds.Width, TitleHeight));
			skin.Renderer.DrawLinedRect(bounds);
			DrawText(skin, new Rectangle(bounds.X, bounds.Y, bounds.Width, TitleHeight), false);
		}
	}
}
