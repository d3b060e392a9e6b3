using System;
using System.Drawing;

using Gwen.Control;
using Gwen.UnitTest;

using SDCSize = System.Drawing.Size;

namespace Rage.Forms
{
    /// <summary>
    /// Represents an instance of the gwen-net form.
    /// </summary>
    [Serializable]
    public class GwenForm
    {
        private Canvas _InternalCanvas;
        private WindowControl _Window;

        /// <summary>
        /// Constructs a new instance of the <see cref="GwenForm"/> class using built-in Windows forms source.
        /// </summary>
        /// <param name="windowsFormsBase">The type that shall be used as Windows forms source.</param>
        public GwenForm(Type windowsFormsBase)
        {
            _InternalCanvas = GwenUtils.Instance.Create(windowsFormsBase);
            // The canvas returned by GwenUtils must have a WindowControl as its first child, or
            // this cast throws.
            _Window = (WindowControl)_InternalCanvas.Children[0];

            // InitializeLayout is virtual and runs inside the base constructor. An override
            // therefore runs before the derived constructor body and sees that body's fields still
            // unassigned.
            InitializeLayout();

            // Docking is set after layout and only on this path. The custom-window constructor
            // sizes the canvas explicitly instead.
            _InternalCanvas.Dock = Gwen.Pos.Fill;
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="GwenForm"/> class using a custom built Windows forms window.
        /// </summary>
        /// <param name="caption">Form window title caption.</param>
        /// <param name="width">Form window width.</param>
        /// <param name="height">Form window height.</param>
        public GwenForm(string caption, int width, int height)
        {
            _InternalCanvas = new(GwenUtils.Instance.Skin);
            // The canvas is sized before the window is created on it.
            _InternalCanvas.SetSize(width, height);
            _Window = new(_InternalCanvas, caption, false);

            InitializeLayout();
        }

        /// <summary>
        /// Gets the internal <see cref="Canvas"/> of the <see cref="GwenForm"/>.
        /// </summary>
        public Canvas InternalCanvas => _InternalCanvas;

        /// <summary>
        /// Gets or sets the <see cref="Point"/> of the <see cref="GwenForm"/>.
        /// </summary>
        public Point Position
        {
            get => new Point(_Window.X, _Window.Y);
            set => _Window.SetPosition(value.X, value.Y);
        }

        /// <summary>
        /// Gets or sets the <see cref="Size"/> of the <see cref="GwenForm"/>.
        /// </summary>
        public SDCSize Size
        {
            get => new SDCSize(_Window.Width, _Window.Height);
            set => _Window.SetSize(value.Width, value.Height);
        }

        /// <summary>
        /// Gets the <see cref="WindowControl"/> of the <see cref="GwenForm"/>.
        /// </summary>
        public WindowControl Window => _Window;

        /// <summary>
        /// Initializes the layout of the <see cref="GwenForm"/>. 
        /// </summary>
        public virtual void InitializeLayout()
        {
        }

        /// <summary>
        /// Shows the <see cref="GwenForm"/>.
        /// </summary>
        public void Show()
        {
            _Window.Show();
            // The window is made visible before the canvas is handed to GwenUtils.
            GwenUtils.Instance.Shown(_InternalCanvas);
        }

        /// <summary>
        /// Defines an implicit cast from the <see cref="GwenForm"/> to <see cref="Base"/>.
        /// </summary>
        /// <param name="form">The <see cref="GwenForm"/> instance to cast as <see cref="Base"/>.</param>
        public static implicit operator Base(GwenForm form) => form?.Window;
    }
}
