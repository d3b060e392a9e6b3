// Stands in for the game: its screen. Each frame it paints a plain background, the 2D draw calls of that frame,
// the help text, the subtitle and the notifications for their time, and the fade; it keeps the minimap's state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GTA5
{
	/// <summary>
	/// Collects each frame's 2D draw calls between BeginFrame and Paint, and decides whether help
	/// text, subtitle, notifications and fade show by comparing the game time with the times stored
	/// when each was started, so nothing needs a timer. The draw-call and notification lists are
	/// read and changed only under their own locks. Paint uses GDI+ over a flat gray fill where the
	/// game would show its rendered world. It draws the frame's calls in order, then the HUD, and
	/// lays the fade over all of it.
	/// </summary>
	public sealed class Screen
	{
		/// <summary>
		/// The kinds of draw call, by the hook's numbers for them.
		/// </summary>
		public const int Rectangle = 0, Text = 1, TextClipping = 2, Texture = 3, Line = 4, FilledCircle = 5, Circle = 6, TextureRotated = 8;

		private readonly GameProcess _Game;
		private readonly List<KeyValuePair<int, object[]>> _DrawCalls = new List<KeyValuePair<int, object[]>>();
		private readonly List<Notification> _Notifications = new List<Notification>();
		private uint _LastNotification, _HelpUntil, _SubtitleUntil, _FadeStart;
		private int _FadeDuration;
		private float _FadeFrom, _FadeTo;

		public Screen(GameProcess game) => _Game = game;

		public sealed class Notification
		{
			public uint Handle;
			public string Title, Subtitle, Text;
			public uint Until;
		}

		/// <summary>
		/// The draw calls of this frame: each its kind and its arguments.
		/// </summary>
		public KeyValuePair<int, object[]>[] DrawCalls
		{
			get { lock (_DrawCalls) return _DrawCalls.ToArray(); }
		}

		public string HelpText => HelpShown ? _HelpText : null;

		private string _HelpText, _Subtitle;

		private bool HelpShown => _HelpText != null && (_HelpUntil == 0 || _Game.GameTime < _HelpUntil);

		public string Subtitle => _Game.GameTime < _SubtitleUntil ? _Subtitle : null;

		public Notification[] Notifications
		{
			get { lock (_Notifications) return _Notifications.FindAll(shown => _Game.GameTime < shown.Until).ToArray(); }
		}

		public int? MinimapAngle { get; set; }

		public PointF? MinimapPosition { get; set; }

		/// <summary>
		/// The minimap's zoom level for this frame, if a script set one.
		/// </summary>
		public float? RadarZoomLevel { get; set; }

		/// <summary>
		/// How black the screen is, from 0 (faded in) to 1 (faded out).
		/// </summary>
		public float Fade
		{
			get
			{
				float progress = _FadeDuration <= 0 ? 1f : Math.Min(1f, (_Game.GameTime - _FadeStart) / (float)_FadeDuration);
				return _FadeFrom + (_FadeTo - _FadeFrom) * progress;
			}
		}

		public bool IsFadingIn => _FadeTo < _FadeFrom && Fade > 0f;

		public bool IsFadingOut => _FadeTo > _FadeFrom && Fade < 1f;

		public void BeginFrame()
		{
			lock (_DrawCalls) _DrawCalls.Clear();
			RadarZoomLevel = null;
		}

		public void Add(int drawCall, object[] arguments)
		{
			lock (_DrawCalls) _DrawCalls.Add(new KeyValuePair<int, object[]>(drawCall, arguments));
		}

		/// <summary>
		/// Shows a help text for a duration in milliseconds, or until hidden when the duration is negative.
		/// </summary>
		public void ShowHelp(string text, int duration) => (_HelpText, _HelpUntil) = (text, duration < 0 ? 0 : _Game.GameTime + (uint)duration);

		public void HideHelp() => _HelpText = null;

		public void ShowSubtitle(string text, int duration) => (_Subtitle, _SubtitleUntil) = (text, _Game.GameTime + (uint)duration);

		/// <summary>
		/// Shows a notification for five seconds.
		/// </summary>
		public uint AddNotification(string title, string subtitle, string text)
		{
			lock (_Notifications)
			{
				_Notifications.Add(new Notification { Handle = ++_LastNotification, Title = title, Subtitle = subtitle, Text = text, Until = _Game.GameTime + 5000 });
				return _LastNotification;
			}
		}

		public void RemoveNotification(uint handle)
		{
			lock (_Notifications) _Notifications.RemoveAll(shown => shown.Handle == handle);
		}

		public void StartFade(bool toBlack, int duration) => (_FadeFrom, _FadeTo, _FadeStart, _FadeDuration) = (Fade, toBlack ? 1f : 0f, _Game.GameTime, duration);

		public static Font CreateFont(string fontName, float fontSize) => new Font(fontName, Math.Max(fontSize, 1f), GraphicsUnit.Pixel);

		public static SizeF MeasureText(string text, string fontName, float fontSize)
		{
			using var bitmap = new Bitmap(1, 1);
			using var graphics = Graphics.FromImage(bitmap);
			using Font font = CreateFont(fontName, fontSize);
			return graphics.MeasureString(text, font);
		}

		/// <summary>
		/// Paints the frame.
		/// </summary>
		public void Paint(Graphics graphics)
		{
			graphics.Clear(Color.FromArgb(40, 44, 52));
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (KeyValuePair<int, object[]> drawCall in DrawCalls) Paint(graphics, drawCall.Key, drawCall.Value);

			using Font hud = CreateFont("Arial", 18f);
			if (HelpText is string help) PaintBox(graphics, help, hud, new PointF(20f, 20f));
			if (Subtitle is string subtitle)
			{
				SizeF size = graphics.MeasureString(subtitle, hud);
				graphics.DrawString(subtitle, hud, Brushes.White, (_Game.Resolution.Width - size.Width) / 2f, _Game.Resolution.Height - 80f);
			}

			float bottom = _Game.Resolution.Height - 200f;
			foreach (Notification notification in Notifications)
			{
				string text = string.Join(Environment.NewLine, new[] { notification.Title, notification.Subtitle, notification.Text }).Trim();
				bottom -= graphics.MeasureString(text, hud, 300).Height + 16f;
				PaintBox(graphics, text, hud, new PointF(20f, bottom));
			}

			using var fade = new SolidBrush(Color.FromArgb((int)(Fade * 255), Color.Black));
			graphics.FillRectangle(fade, 0, 0, _Game.Resolution.Width, _Game.Resolution.Height);
		}

		private static void PaintBox(Graphics graphics, string text, Font font, PointF at)
		{
			SizeF size = graphics.MeasureString(text, font, 300);
			using var back = new SolidBrush(Color.FromArgb(200, 0, 0, 0));
			graphics.FillRectangle(back, at.X, at.Y, size.Width + 16f, size.Height + 12f);
			graphics.DrawString(text, font, Brushes.White, new RectangleF(at.X + 8f, at.Y + 6f, 300f, size.Height));
		}

		private static void Paint(Graphics graphics, int kind, object[] a)
		{
			using var pen = new Pen(a[a.Length - 1] is Color color ? color : Color.White);
			using var brush = new SolidBrush(pen.Color);

			switch (kind)
			{
				case Rectangle:
					graphics.FillRectangle(brush, (RectangleF)a[0]);
					break;
				case Text:
				case TextClipping:
					using (Font font = CreateFont((string)a[1], (float)a[2]))
					{
						if (kind == TextClipping) graphics.SetClip((RectangleF)a[5]);
						graphics.DrawString((string)a[0], font, new SolidBrush((Color)a[4]), (PointF)a[3]);
						graphics.ResetClip();
					}

					break;
				case Line:
					graphics.DrawLine(pen, (PointF)a[0], (PointF)a[1]);
					break;
				case FilledCircle:
				case Circle:
					var center = (PointF)a[0];
					float radius = (float)a[1];
					if (kind == Circle) graphics.DrawEllipse(pen, center.X - radius, center.Y - radius, radius * 2f, radius * 2f);
					else graphics.FillEllipse(brush, center.X - radius, center.Y - radius, radius * 2f, radius * 2f);
					break;
				case Texture:
				case TextureRotated:
					var image = (Image)a[0];
					var uv = (RectangleF)a[2];
					var source = new RectangleF(uv.X * image.Width, uv.Y * image.Height, uv.Width * image.Width, uv.Height * image.Height);
					if (kind == TextureRotated)
					{
						var origin = (PointF)a[4];
						graphics.TranslateTransform(origin.X, origin.Y);
						graphics.RotateTransform((float)a[3]);
						graphics.TranslateTransform(-origin.X, -origin.Y);
					}

					graphics.DrawImage(image, (RectangleF)a[1], source, GraphicsUnit.Pixel);
					graphics.ResetTransform();
					break;
			}
		}
	}
}
