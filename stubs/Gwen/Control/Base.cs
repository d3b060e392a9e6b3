// A small working replacement of the GWEN.Net GUI library: the base of every control.
using System.Collections.Generic;

namespace Gwen.Control
{
	public class Base
	{
		public Base(Base parent)
		{
			Parent = parent;
			parent?.Children.Add(this);
		}

		public Base Parent { get; }

		public List<Base> Children { get; } = new List<Base>();

		public int X { get; private set; }

		public int Y { get; private set; }

		public int Width { get; private set; }

		public int Height { get; private set; }

		public Pos Dock { get; set; }

		public bool IsHidden { get; set; }

		public void SetPosition(int x, int y)
		{
			X = x;
			Y = y;
		}

		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public void Show()
		{
			IsHidden = false;
		}
	}
}
