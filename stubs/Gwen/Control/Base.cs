// A small working replacement of the GWEN.Net GUI library: the base of every control.
using System.Collections.Generic;
using System.Drawing;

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

		public string Text { get; set; } = string.Empty;

		/// <summary>
		/// The offset of the children's area from this control's corner.
		/// </summary>
		protected virtual Point ChildOffset => Point.Empty;

		/// <summary>
		/// This control's bounds on the canvas.
		/// </summary>
		public Rectangle CanvasBounds
		{
			get
			{
				Point origin = Parent == null ? Point.Empty : Parent.CanvasBounds.Location + (Size)Parent.ChildOffset;
				return Dock == Pos.Fill && Parent != null ? new Rectangle(origin, new Size(Parent.Width, Parent.Height)) : new Rectangle(origin.X + X, origin.Y + Y, Width, Height);
			}
		}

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

		public void SetBounds(int x, int y, int width, int height)
		{
			SetPosition(x, y);
			SetSize(width, height);
		}

		public void Show()
		{
			IsHidden = false;
		}

		public void Hide()
		{
			IsHidden = true;
		}

		/// <summary>
		/// Draws this control, then its children, unless it is hidden.
		/// </summary>
		public void DoRender(Skin.Base skin)
		{
			if (IsHidden) return;
			Render(skin);
			foreach (Base child in Children.ToArray()) child.DoRender(skin);
		}

		protected virtual void Render(Skin.Base skin)
		{
		}

		/// <summary>
		/// Gets the deepest shown control at a point of the canvas, if any.
		/// </summary>
		public Base GetControlAt(int x, int y)
		{
			if (IsHidden || (Parent != null && !CanvasBounds.Contains(x, y))) return null;

			for (int i = Children.Count - 1; i >= 0; i--)
			{
				if (Children[i].GetControlAt(x, y) is Base found) return found;
			}

			return Parent == null ? null : this;
		}

		/// <summary>
		/// Called when the left mouse button is pressed on this control.
		/// </summary>
		protected internal virtual void OnMouseClicked()
		{
		}

		protected void DrawText(Skin.Base skin, Rectangle area, bool centered)
		{
			Size size = skin.Renderer.MeasureText(Text, skin.TextSize);
			var at = centered ? new Point(area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2) : new Point(area.X + 4, area.Y + (area.Height - size.Height) / 2);
			skin.Renderer.DrawColor = skin.TextColor;
			skin.Renderer.RenderText(Text, at, skin.TextSize);
		}
	}
}
