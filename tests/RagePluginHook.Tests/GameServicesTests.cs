/*
 * Covers game-level services: byte-pattern search over the game's code, and starting and
 * terminating game scripts. It also tests the InternetTime clock against a local TCP server,
 * running a delegate on the game thread from a fiber, and the local player's death and respawn.
 * Shared game settings and the player are restored in finally blocks.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Task = System.Threading.Tasks.Task;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class GameServicesTests
    {
        [Fact]
        public void APatternWithWildcardsIsFoundInTheGamesCodeFromTheStartAddressOn()
        {
            // Patterns are hex byte pairs separated by spaces, where ? or ?? matches any byte.
            // FindPattern returns the first match, or IntPtr.Zero when there is none.
            IntPtr first = Game.FindPattern("48 8B ?? 34 12 00 00 48 85 C0");
            IntPtr[] all = Game.FindAllOccurrencesOfPattern("48 8B 05 ? 12");

            Assert.NotEqual(IntPtr.Zero, first);
            Assert.Equal(2, all.Length);
            // The first occurrence of the shorter pattern equals first, so the longer pattern's
            // match is also a match of this one.
            Assert.Equal(first, all[0]);
            // Starting the search one byte past the first match skips it, so the next hit is the
            // second occurrence found above.
            Assert.Equal(all[1], Game.FindPattern("48 8B ?? 34", first + 1));
            // A 32-bit value follows the three matched bytes, read by adding 3 to the match
            // address.
            Assert.Equal(0x55AA, System.Runtime.InteropServices.Marshal.ReadInt32(Game.FindPattern("48 8D 0D") + 3));
            Assert.Equal(IntPtr.Zero, Game.FindPattern("DE AD BE EF"));
        }

        /// <summary>
        /// The cases are a non-hex digit, two bytes with no space between them, and an empty
        /// pattern.
        /// </summary>
        [Theory]
        [InlineData("48 8G")]
        [InlineData("488B")]
        [InlineData("")]
        public void AMalformedPatternThrowsFormatException(string pattern)
        {
            Assert.Throws<FormatException>(() => Game.FindPattern(pattern));
        }

        [Fact]
        public void OnlyTheGamesScriptsStartAndTerminatingKeepsTheExceptions()
        {
            // A started script gets a nonzero thread id. A second start of the same name gets a
            // different id, and a name the game lacks gets 0.
            uint thread = Game.StartNewScript("golf");
            Assert.NotEqual(0u, thread);
            Assert.NotEqual(thread, Game.StartNewScript("golf"));
            Assert.Equal(0u, Game.StartNewScript("not_a_script_of_the_game"));
            Assert.Equal(2, Game.GetRunningScripts().Count(name => name == "golf"));

            Game.TerminateAllScriptsWithName("golf");
            Assert.DoesNotContain("golf", Game.GetRunningScripts());

            Game.StartNewScript("tennis");
            // The arguments name the scripts to keep. Everything else, here tennis, is stopped,
            // and the kept scripts are listed in the order given.
            Game.TerminateAllScripts("main", "blip_controller", "shop_controller");
            Assert.Equal(new[] { "main", "blip_controller", "shop_controller" }, Game.GetRunningScripts());
        }

        [Fact]
        public void InternetTimeAsksTheServerAndFallsBackToThisMachinesClock()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task serve = Task.Run(() =>
            {
                using TcpClient client = listener.AcceptTcpClient();
                // The server sends the expected time as whole seconds since the epoch subtracted
                // here, written as four bytes with the most significant first.
                uint seconds = (uint)(new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc) - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                client.GetStream().Write(new[] { (byte)(seconds >> 24), (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds }, 0, 4);
            });

            try
            {
                InternetTime.Server = $"localhost:{port}";
                Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc), InternetTime.GetCurrentDateTime().ToUniversalTime());
                Assert.True(InternetTime.CanAccess);
                Assert.True(serve.Wait(5000));
            }
            finally
            {
                // Stopping the listener makes the next query fail, which drives the fallback path
                // below.
                listener.Stop();
            }

            // With no server, GetCurrentDateTime returns this machine's clock, within 5 s of
            // DateTime.Now. It also clears CanAccess and records the value as LastTime.
            DateTime fallback = InternetTime.GetCurrentDateTime();
            Assert.False(InternetTime.CanAccess);
            Assert.True(Math.Abs((fallback - DateTime.Now).TotalSeconds) < 5);
            Assert.Equal(fallback, InternetTime.LastTime);
            Assert.True(InternetTime.TimeSinceLastAccess < TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void ExecuteWithTlsFromAFiberRunsOnTheGameThreadBeforeTheFiberGoesOn()
        {
            TestGame.RunFrames(1);
            int gameThread = System.Threading.Thread.CurrentThread.ManagedThreadId, ranOn = 0;
            bool after = false;
            // This test runs the frames, so its thread is the game thread. ranOn proves the
            // delegate ran there although a fiber called it, and after is set only once the call
            // has returned.
            GameFiber.StartNew(() => { Game.ExecuteWithTls(() => ranOn = System.Threading.Thread.CurrentThread.ManagedThreadId); after = true; });

            TestGame.RunFrames(3);
            Assert.Equal(gameThread, ranOn);
            Assert.True(after);
        }

        [Fact]
        public void ADeadPlayerRespawnsAfterAWhileFadedOutWhenAskedUnlessRespawnIsDisabled()
        {
            TestGame.RunFrames(1);
            Ped player = Game.LocalPlayer.Character;
            // The player is moved so the respawn position checked below can be told apart from the
            // position where it died.
            player.Position += new Vector3(100f, 0f, 0f);
            try
            {
                (Game.DisableAutomaticRespawn, Game.FadeScreenOutOnDeath) = (true, true);
                player.Kill();
                // With automatic respawn disabled the player stays dead through 40 frames. The
                // screen fades out because FadeScreenOutOnDeath is set.
                TestGame.RunFrames(40);
                Assert.True(player.IsDead);
                Assert.True(Game.IsScreenFadedOut);

                // Re-enabling respawn lets the pending respawn happen within two frames, bringing
                // the player back alive at X = -75. Fifteen further frames finish the fade-in.
                Game.DisableAutomaticRespawn = false;
                TestGame.RunFrames(2);
                Assert.True(player.IsAlive);
                Assert.Equal(-75f, player.Position.X, 3);
                TestGame.RunFrames(15);
                Assert.True(Game.IsScreenFadedIn);
            }
            finally
            {
                (Game.DisableAutomaticRespawn, Game.FadeScreenOutOnDeath) = (false, false);
                // Resurrect leaves the player alive for later tests, whatever state the assertions
                // stopped in.
                player.Resurrect();
            }
        }
    }
}
