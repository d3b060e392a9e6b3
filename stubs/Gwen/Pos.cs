// A small working replacement of the GWEN.Net GUI library: how a control docks in its parent.
namespace Gwen
{
	public enum Pos
	{
		None = 0,
		Fill = 64,
	}
}
