// A small working replacement of the GWEN.Net GUI library: a line of text.
namespace Gwen.Control
{
	public class Label : Base
	{
		public Label(Base parent) : base(parent)
		{
		}

		protected override void Render(Skin.Base skin) => DrawText(skin, CanvasBounds, false);
	}
}
