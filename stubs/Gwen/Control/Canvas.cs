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
	}
}
