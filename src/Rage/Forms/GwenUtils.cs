using System;
using System.Windows.Forms;

using Gwen.Control;

namespace Gwen.UnitTest
{
    /// <summary>
    /// Builds Gwen canvases for <see cref="Rage.Forms.GwenForm"/>, all drawn with one skin.
    /// </summary>
    public sealed class GwenUtils
    {
        private GwenUtils()
        {
        }

        /// <summary>
        /// Gets the single instance of the <see cref="GwenUtils"/> class.
        /// </summary>
        public static GwenUtils Instance { get; } = new GwenUtils();

        /// <summary>
        /// Gets the skin that every canvas is drawn with.
        /// </summary>
        public Skin.Base Skin { get; } = new Skin.Base();

        /// <summary>
        /// Creates a canvas of the size of a Windows Forms form type.
        /// </summary>
        /// <param name="windowsFormsBase">The <see cref="Form"/>-based type to build the canvas from.</param>
        public Canvas Create(Type windowsFormsBase)
        {
            using var form = (Form)Activator.CreateInstance(windowsFormsBase);
            var canvas = new Canvas(Skin);
            canvas.SetSize(form.ClientSize.Width, form.ClientSize.Height);
            return canvas;
        }
    }
}
