/*
 * Checks that GwenForm builds a canvas from a Windows Forms type. The form's client width and
 * caption carry over into a window, whose children are Gwen controls placed at the form's control
 * bounds.
 */
using System.Linq;
using Rage.Forms;
using Xunit;
using WinForms = System.Windows.Forms;

namespace RagePluginHook.Tests
{
    public class GwenFormTests
    {
        /// <summary>
        /// The form holds a label, a button and a track bar. The test expects only the label and
        /// the button as window children, so the track bar is not converted.
        /// </summary>
        private sealed class SettingsForm : WinForms.Form
        {
            public SettingsForm()
            {
                Text = "Settings";
                ClientSize = new System.Drawing.Size(300, 200);
                Controls.Add(new WinForms.Label { Text = "Volume", Left = 10, Top = 20, Width = 80, Height = 20 });
                Controls.Add(new WinForms.Button { Text = "Save", Left = 100, Top = 150, Width = 90, Height = 30 });
                Controls.Add(new WinForms.TrackBar { Left = 100, Top = 20 });
            }
        }

        [Fact]
        public void AWindowsFormsTypeBecomesACanvasWithAWindowOfItsLabelsAndButtons()
        {
            var form = new GwenForm(typeof(SettingsForm));
            var controls = form.Window.Children;

            Assert.Equal(300, form.InternalCanvas.Width);
            Assert.Equal("Settings", form.Window.Caption);
            form.Position = new System.Drawing.Point(40, 50);
            Assert.Equal(new System.Drawing.Point(40, 50), form.Position);
            Assert.Equal(2, controls.Count);
            Assert.IsType<Gwen.Control.Label>(controls[0]);
            Assert.Equal("Volume", controls[0].Text);
            // The button keeps its bounds, Left 100, Top 150, Width 90, Height 30, as X, Y, Width
            // and Height in the window.
            Assert.Equal(new System.Drawing.Rectangle(100, 150, 90, 30), new System.Drawing.Rectangle(controls[1].X, controls[1].Y, controls[1].Width, controls[1].Height));
            Assert.IsType<Gwen.Control.Button>(controls[1]);
        }
    }
}
