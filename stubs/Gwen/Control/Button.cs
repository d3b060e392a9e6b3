// A small working replacement of the GWEN.Net GUI library: a button that raises Clicked when pressed.
using System;

namespace Gwen.Control
{
	public delegate void GwenEventHandler<in T>(Base sender, T arguments) where T : EventArgs;

	public class Button : Label
	{
		public Button(Base parent) : base(parent)
		{
		}

		public event GwenEventHandler<EventArgs> Clicked;

		protected override void Render(Skin.Base skin)
		{
			skin.Renderer.DrawColor = skin.ButtonColor;
			skin.Renderer.DrawFilledRect(CanvasBounds);
			DrawText(skin, CanvasBounds, true);
		}

		protected internal override void OnMouseClicked() => Clicked?.Invoke(this, EventArgs.Empty);
	}
}
