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
        private readonly List<(Canvas Canvas, Rage.Plugin Plugin)> _Shown = new List<(Canvas, Rage.Plugin)>();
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
        /// Creates a canvas from a Windows Forms form type: its size, and one window captioned with the form's text that holds
        /// its labels and buttons as Gwen controls with their positions, sizes and texts.
        /// </summary>
        /// <param name="windowsFormsBase">The <see cref="System.Windows.Forms.Form"/>-based type to build the canvas from.</param>
        public Canvas Create(Type windowsFormsBase)
        {
            using var form = (System.Windows.Forms.Form)Activator.CreateInstance(windowsFormsBase);
            var canvas = new Canvas(Skin);
            canvas.SetSize(form.ClientSize.Width, form.ClientSize.Height);
            var window = new WindowControl(canvas, form.Text, false);

            foreach (System.Windows.Forms.Control control in form.Controls)
            {
                Base created = control switch
                {
                    System.Windows.Forms.Button => new Button(window),
                    System.Windows.Forms.Label => new Label(window),
                    _ => null,
                };

                created?.SetBounds(control.Left, control.Top, control.Width, control.Height);
                if (created != null) created.Text = control.Text;
            }

            return canvas;
        }

        /// <summary>
        /// Draws a canvas each frame from now on, while the plugin that shows it stays loaded.
        /// </summary>
        internal void Shown(Canvas canvas)
        {
            lock (_Shown)
            {
                if (!_Shown.Exists(shown => shown.Canvas == canvas)) _Shown.Add((canvas, Rage.GameFiber.Current?.Plugin));
            }
        }

        private void Render(object sender, Rage.GraphicsEventArgs e)
        {
            Canvas[] shown;
            lock (_Shown)
            {
                _Shown.RemoveAll(shown => shown.Plugin != null && Array.IndexOf(Rage.PluginDomainLoader.LoadedPlugins, shown.Plugin) < 0);
                shown = _Shown.ConvertAll(shown => shown.Canvas).ToArray();
            }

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
