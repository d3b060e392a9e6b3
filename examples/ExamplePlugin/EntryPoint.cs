/*
 * Plugin whose Main loops forever, logging the game time and frame count, then sleeping its fiber
 * 500 ms between entries.
 */
using Rage;
using Rage.Attributes;

[assembly: Plugin("Example Plugin", Description = "Logs the game's clock twice a second.", Author = "RagePluginHook")]

namespace ExamplePlugin
{
    public static class EntryPoint
    {
        public static void Main()
        {
            while (true)
            {
                Game.LogTrivial($"Game time {Game.GameTime} ms, frame {Game.FrameCount}");
                GameFiber.Sleep(500);
            }
        }
    }
}
