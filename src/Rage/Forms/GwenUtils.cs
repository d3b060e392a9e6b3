using System;
using System.Collections.Generic;
using System.Drawing;

using Gwen.Control;

namespace Gwen.UnitTest
{
    /// <summary>
    /// Builds the Gwen canvases of <see cref="Rage.Forms.GwenForm"/>, all drawn with one skin, and draws the shown ones on
    /// the game's screen each frame, passing them the clicks of the mouse.
    /// </summary>
    public sealed class GwenUtils
    {
        private readonly List<Canvas> _Shown = new List<Canvas>();
        private readonly GraphicsRenderer _Renderer = new GraphicsRenderer();
        private bool _WasMouseDown;

        private GwenUtils()
        {
            Skin = new Skin.Base(_Renderer);
            Rage.Game.FrameRender += Render;
        }

        /// <summary>
        /// Gets the single instance of the <see cref="GwenUtils"/> class.
        /// </summary>
        public static GwenUtils Instance { get; } = new GwenUtils();

        /// <summary>
        /// Gets the skin that every canvas is drawn with.
        /// </summary>
        public Skin.Base Skin { get; }

        /// <summary>
        /// Creates a canvas from a Windows Forms form type: its size, and its labels and buttons as Gwen controls with their positions, sizes and texts.
        /// </summary>
        /// <param name="windowsFormsBase">The <see cref="System.Windows.Forms.Form"/>-based type to build the canvas from.</param>
        public Canvas Create(Type windowsFormsBase)
        {
            using var form = (System.Windows.Forms.Form)Activator.CreateInstance(windowsFormsBase);
            var canvas = new Canvas(Skin);
            canvas.SetSize(form.ClientSize.Width, form.ClientSize.Height);

            foreach (System.Windows.Forms.Control control in form.Controls)
            {
                Base created = control switch
                {
                    System.Windows.Forms.Button => new Button(canvas),
                    System.Windows.Forms.Label => new Label(canvas),
                    _ => null,
                };

                created?.SetBounds(control.Left, control.Top, control.Width, control.Height);
                if (created != null) created.Text = control.Text;
            }

            return canvas;
        }

        /// <summary>
        /// Draws a canvas each frame from now on.
        /// </summary>
        internal void Shown(Canvas canvas)
        {
            lock (_Shown)
            {
                if (!_Shown.Contains(canvas)) _Shown.Add(canvas);
            }
        }

        private void Render(object sender, Rage.GraphicsEventArgs e)
        {
            Canvas[] shown;
            lock (_Shown) shown = _Shown.ToArray();

            Rage.MouseState mouse = Rage.Game.GetMouseState();
            bool clicked = mouse.IsLeftButtonDown && !_WasMouseDown;
            _WasMouseDown = mouse.IsLeftButtonDown;

            _Renderer.Graphics = e.Graphics;
            for (int i = shown.Length - 1; i >= 0 && clicked; i--)
            {
                if (shown[i].Input_MouseButton(mouse.X, mouse.Y)) break;
            }

            foreach (Canvas canvas in shown) canvas.RenderCanvas();
        }

        /// <summary>
        /// Draws Gwen controls through the hook's <see cref="Rage.Graphics"/>.
        /// </summary>
        private sealed class GraphicsRenderer : Renderer.Base
        {
            public Rage.Graphics Graphics { get; set; }

            public override void DrawFilledRect(Rectangle rect) => Graphics.DrawRectangle(rect, DrawColor);

            public override void RenderText(string text, Point position, int size) => Graphics.DrawText(text, "Arial", size, position, DrawColor);

            public override Size MeasureText(string text, int size) => Size.Ceiling(Rage.Graphics.MeasureText(text, "Arial", size));
        }
    }
}
