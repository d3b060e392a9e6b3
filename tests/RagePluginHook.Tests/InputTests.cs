/*
 * Tests input state, which TestGame.Process.Input sets and the Game API sees only after a frame
 * runs. IsKeyDown and IsControllerButtonDown are true only in the frame a press first appears,
 * while the RightNow variants report a key or button still held. Controls follow their bound keys
 * and can be disabled for the current frame. Keyboard layouts survive XML serialization, and
 * controller buttons count only while a controller is connected.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class InputTests
    {
        [Fact]
        public void KeyboardStateFollowsASequenceOfKeyEventsFrameByFrame()
        {
            GTA5.Input input = TestGame.Process.Input;
            input.SetKey(Keys.ShiftKey, true);
            input.SetKey(Keys.A, true);
            TestGame.RunFrames(1);

            KeyboardState first = Game.GetKeyboardState();
            Assert.True(Game.IsKeyDown(Keys.A));
            // Both keys were set before the same frame, so both appear in PressedKeys. Sorting
            // removes any dependence on the order they are listed in.
            Assert.Equal(new[] { Keys.ShiftKey, Keys.A }, first.PressedKeys.OrderBy(key => key).ToArray());
            Assert.True(first.IsShiftDown);
            Assert.True(Game.IsShiftKeyDownRightNow);
            Assert.False(first.IsControlDown);

            input.SetKey(Keys.A, false);
            TestGame.RunFrames(1);

            KeyboardState second = Game.GetKeyboardState();
            // Shift went down in the previous frame, so IsKeyDown is now false while
            // IsKeyDownRightNow still sees it held.
            Assert.False(Game.IsKeyDown(Keys.ShiftKey));
            Assert.True(Game.IsKeyDownRightNow(Keys.ShiftKey));
            Assert.Empty(second.PressedKeys);
            // No key went down this frame, so PressedKeys is empty. A, released this frame, is the
            // only entry in ReleasedKeys.
            Assert.Equal(new[] { Keys.A }, second.ReleasedKeys.ToArray());
            Assert.True(second.IsUp(Keys.A));

            input.SetKey(Keys.ShiftKey, false);
            TestGame.RunFrames(1);
            // With nothing held and nothing changed, the third frame's state lists no keys at all.
            Assert.Empty(Game.GetKeyboardState().AllKeys);
        }

        [Fact]
        public void AControlFollowsItsBoundKeyUnlessDisabledForTheFrame()
        {
            GTA5.Input input = TestGame.Process.Input;
            input.SetKey(Keys.Space, true);
            TestGame.RunFrames(1);
            // Space drives the Jump control on index 0, which reads as both just pressed and
            // pressed in the first frame.
            Assert.True(Game.IsControlJustPressed(0, GameControl.Jump));
            Assert.True(Game.IsControlPressed(0, GameControl.Jump));

            // Disabling takes effect at once for the current frame. The next frame clears it, so
            // Jump reads pressed again but no longer just pressed.
            Game.DisableControlAction(0, GameControl.Jump, true);
            Assert.False(Game.IsControlPressed(0, GameControl.Jump));
            TestGame.RunFrames(1);
            Assert.True(Game.IsControlPressed(0, GameControl.Jump));
            Assert.False(Game.IsControlJustPressed(0, GameControl.Jump));

            input.SetKey(Keys.Space, false);
            TestGame.RunFrames(1);
            // Releasing Space makes Jump just released, while Attack, not bound to Space, stays
            // unpressed.
            Assert.True(Game.IsControlJustReleased(0, GameControl.Jump));
            Assert.False(Game.IsControlPressed(0, GameControl.Attack));
            Assert.False(Game.IsControllerConnected);
        }

        [Fact]
        public void AKeyboardLayoutRoundTripsThroughXml()
        {
            var layout = new KeyboardLayoutCustom("de-DE", "German", "Deutsch");
            // Two key definitions are stored. RequiresAlt reads back true for Oem102 after the
            // round trip.
            layout.KeyDefinitions[Keys.Oem102] = new KeyboardLayoutKeyDefinition(Keys.Q, false, true, true);
            layout.KeyDefinitions[Keys.Oemplus] = new KeyboardLayoutKeyDefinition(Keys.D7, true, false, false);

            var stream = new MemoryStream();
            layout.Serialize(stream);
            // The stream is rewound so Deserialize reads from the start of what Serialize wrote.
            stream.Position = 0;
            KeyboardLayoutCustom read = KeyboardLayoutCustom.Deserialize(stream);

            Assert.Equal(2, read.KeyDefinitions.Count);
            Assert.True(read.KeyDefinitions[Keys.Oem102].RequiresAlt);
            // ParseSpecialKey matches a target key together with its flags. D7 with the flags
            // given to Oemplus yields "Oemplus", and D7 with no flags yields null.
            Assert.Equal("Oemplus", read.ParseSpecialKey(Keys.D7, true, false, false));
            Assert.Null(read.ParseSpecialKey(Keys.D7, false, false, false));
            Assert.Contains("LanguageNameNative=\"Deutsch\"", System.Text.Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Fact]
        public void AConnectedControllersButtonsAreReadFrameByFrame()
        {
            GTA5.Input input = TestGame.Process.Input;
            input.ControllerButtonsDown = (int)ControllerButtons.A;
            TestGame.RunFrames(1);
            // Buttons are ignored while no controller is connected, even with A set in the input.
            Assert.False(Game.IsControllerButtonDownRightNow(ControllerButtons.A));

            input.IsControllerConnected = true;
            TestGame.RunFrames(1);
            try
            {
                Assert.True(Game.IsControllerConnected);
                Assert.True(Game.IsControllerButtonDown(ControllerButtons.A));
                Assert.False(Game.IsControllerButtonDown(ControllerButtons.B));
                TestGame.RunFrames(1);
                // A was already down in the previous frame, so IsControllerButtonDown turns false
                // while the RightNow check still sees it held.
                Assert.False(Game.IsControllerButtonDown(ControllerButtons.A));
                Assert.True(Game.IsControllerButtonDownRightNow(ControllerButtons.A));
            }
            finally
            {
                (input.IsControllerConnected, input.ControllerButtonsDown) = (false, 0);
                // A frame after the reset publishes the disconnected state, so later tests start
                // with no controller and no buttons.
                TestGame.RunFrames(1);
            }
        }
    }
}
