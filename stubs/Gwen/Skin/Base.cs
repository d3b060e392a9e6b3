// A small working replacement of the GWEN.Net GUI library: the skin that a canvas draws its controls with.
namespace Gwen.Skin
{
	public class Base
	{
	}
}
