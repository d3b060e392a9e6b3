// A small working replacement of the GWEN.Net GUI library: a window with a caption.
namespace Gwen.Control
{
	public class WindowControl : Base
	{
		public WindowControl(Base parent, string caption, bool modal) : base(parent)
		{
			Caption = caption;
			IsModal = modal;
		}

		public string Caption { get; set; }

		public bool IsModal { get; }
	}
}
