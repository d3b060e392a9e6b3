/*
 * Exercises drawing and screen state through the test game. A FrameRender handler's draw calls are
 * recorded per frame on TestGame.Process.Screen. Subtitle, help, notification and fade state are
 * stepped forward with simulated game time. A world position is projected to screen coordinates.
 * The handler added to the static Game.FrameRender event is removed in finally so later tests
 * never see it.
 */
using System;
using System.Drawing;
using System.Linq;
using Rage;
using Xunit;
using Graphics = Rage.Graphics;

namespace RagePluginHook.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void FrameRenderAddsItsDrawCallsToThatFrameOnly()
        {
            // The handler captures this flag, so clearing it makes the same subscribed handler
            // skip drawing and lets the next frame's list be checked for emptiness.
            bool draw = true;
            EventHandler<GraphicsEventArgs> handler = (sender, e) =>
            {
                if (!draw) return;
                e.Graphics.DrawRectangle(new RectangleF(10f, 20f, 30f, 40f), Color.Red);
                e.Graphics.DrawText("Hello", "Arial", 20f, new PointF(5f, 6f), Color.White);
                e.Graphics.DrawLine(new Vector2(0f, 0f), new Vector2(100f, 50f), Color.Blue);
            };
            Game.FrameRender += handler;
            try
            {
                TestGame.RunFrames(1);
                var calls = TestGame.Process.Screen.DrawCalls;
                // DrawCalls pairs each call-kind key with its argument array, and the kinds must
                // come back in the order the handler issued them.
                Assert.Equal(new[] { GraphicsDrawCall.DrawRectangle, GraphicsDrawCall.DrawText, GraphicsDrawCall.DrawLine }, calls.Select(call => (GraphicsDrawCall)call.Key).ToArray());
                Assert.Equal(new RectangleF(10f, 20f, 30f, 40f), calls[0].Value[0]);
                // The line's end point is its second argument, so the Vector2(100, 50) passed in
                // is recorded as PointF(100, 50).
                Assert.Equal(new PointF(100f, 50f), calls[2].Value[1]);

                draw = false;
                TestGame.RunFrames(1);
                // The recorded calls are cleared between frames, so nothing from the first frame
                // survives into the second.
                Assert.Empty(TestGame.Process.Screen.DrawCalls);
            }
            finally
            {
                Game.FrameRender -= handler;
            }
        }

        [Fact]
        public void HudMessagesLastTheirTimeAndTheFadeFollowsGameTime()
        {
            TestGame.RunFrames(1);
            Game.DisplaySubtitle("Go to the car.", 1000);
            Game.DisplayHelp("Press ~INPUT_CONTEXT~ to talk.", true);
            uint notification = Game.DisplayNotification("Franklin: where are you?");
            uint other = Game.DisplayNotification("Another one");
            Game.RemoveNotification(other);
            Game.FadeScreenOut(500);

            // Three frames of 0.1 s advance game time by 0.3 s. That is short of the 1000 ms
            // subtitle and the 500 ms fade, so the subtitle still shows and the fade is still
            // running.
            TestGame.RunFrames(3, 0.1f);
            Assert.Equal("Go to the car.", TestGame.Process.Screen.Subtitle);
            // Only the first notification remains, because the second was removed by its handle
            // before any frame ran.
            Assert.Equal(new[] { notification }, TestGame.Process.Screen.Notifications.Select(shown => shown.Handle).ToArray());
            Assert.True(Game.IsScreenFadingOut);
            Assert.False(Game.IsScreenFadedOut);

            // Ten more frames bring game time to 1.3 s, past both the 1 s subtitle and the 0.5 s
            // fade. The help text, shown with true, stays until HideHelp.
            TestGame.RunFrames(10, 0.1f);
            Assert.Null(TestGame.Process.Screen.Subtitle);
            Assert.Equal("Press ~INPUT_CONTEXT~ to talk.", TestGame.Process.Screen.HelpText);
            Assert.True(Game.IsScreenFadedOut);

            Game.HideHelp();
            Game.FadeScreenIn(0);
            // Sixty frames of 0.1 s add 6 s. That is enough for the notification, which was given
            // no duration, to clear, and for the zero-length fade-in to finish.
            TestGame.RunFrames(60, 0.1f);
            Assert.Null(TestGame.Process.Screen.HelpText);
            Assert.Empty(TestGame.Process.Screen.Notifications);
            Assert.True(Game.IsScreenFadedIn);
        }

        [Fact]
        public void ThePlayersViewFromAboveProjectsTheWorldAroundThePlayerNorthUp()
        {
            TestGame.RunFrames(1);
            Vector3 player = Game.LocalPlayer.Character.Position;
            Vector2 center = World.ConvertWorldPositionToScreenPosition(player);
            Vector2 north = World.ConvertWorldPositionToScreenPosition(player + new Vector3(0f, 10f, 0f));

            // The player's own position maps to the middle of the screen, half the resolution on
            // each axis, to two decimal places.
            Assert.Equal(Game.Resolution.Width / 2f, center.X, 2);
            Assert.Equal(Game.Resolution.Height / 2f, center.Y, 2);
            // A point 10 units along +Y in the world lands higher on the screen (smaller Y) with
            // no sideways shift, which is what north-up means here.
            Assert.True(north.Y < center.Y);
            Assert.Equal(center.X, north.X, 2);
        }
    }
}
