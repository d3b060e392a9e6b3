/*
 * Tests the cooperative fiber scheduler that TestGame.RunFrames drives. Started fibers run one at
 * a time in start order, each until it yields, sleeps, waits, ends or throws. Sleep and WaitUntil
 * count simulated game time. Aborts unwind through finally blocks. An exception ends only the
 * fiber that threw and is written to the log file in Game.InstallFolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class GameFiberTests
    {
        [Fact]
        public void FibersRunOneAtATimeInTheOrderTheyStartedOncePerFrame()
        {
            TestGame.RunFrames(1);
            var runs = new List<string>();
            int running = 0;
            void Loop(string name)
            {
                for (int i = 0; i < 2; i++)
                {
                    // The Interlocked counter must read 1 on entry. A second fiber running at the
                    // same moment would make it 2 and fail the assertion, which proves only one
                    // fiber runs at a time.
                    Assert.Equal(1, System.Threading.Interlocked.Increment(ref running));
                    runs.Add(name);
                    System.Threading.Interlocked.Decrement(ref running);
                    GameFiber.Yield();
                }
            }

            GameFiber.StartNew(() => Loop("a"));
            GameFiber.StartNew(() => Loop("b"));
            GameFiber.StartNew(() => Loop("c"));
            TestGame.RunFrames(1);
            // After one frame each fiber has run up to its first Yield, in the order it was
            // started.
            Assert.Equal(new[] { "a", "b", "c" }, runs);
            TestGame.RunFrames(1);
            Assert.Equal(new[] { "a", "b", "c", "a", "b", "c" }, runs);
        }

        [Fact]
        public void WaitUntilTimesOutWhileTheFrameWaitsForIt()
        {
            TestGame.RunFrames(1);
            bool gaveUp = false;
            GameFiber.StartNew(() => { GameFiber.WaitUntil(() => false, 200); gaveUp = true; });

            // The frame runs on a pool task with a 5 s bound, so a frame that never returns fails
            // the test instead of hanging it. By the time that single frame ends, the fiber has
            // given up after its 200 ms timeout.
            Assert.True(System.Threading.Tasks.Task.Run(() => TestGame.RunFrames(1)).Wait(5000));
            Assert.True(gaveUp);
        }

        [Fact]
        public void SleepWaitsForGameTimeNotFrames()
        {
            bool woke = false;
            var fiber = GameFiber.StartNew(() => { GameFiber.Sleep(1000); woke = true; });
            // One frame of 0.1 s passes, so the fiber is still inside its 1000 ms Sleep.
            TestGame.RunFrames(1, 0.1f);
            Assert.True(fiber.IsSleeping);

            // Fifty frames of 0.01 s add only 0.5 s, for 0.6 s in all. The sleep has now spanned
            // 51 frames but has not ended, because it counts time, not frames.
            TestGame.RunFrames(50, 0.01f);
            Assert.False(woke);

            // Five frames of 0.1 s bring game time to 1.1 s, past 1000 ms, so the fiber wakes,
            // sets woke and returns.
            TestGame.RunFrames(5, 0.1f);
            Assert.True(woke);
            Assert.False(fiber.IsAlive);
        }

        [Fact]
        public void AnAbortedFiberStopsAndRunsItsFinallyBlocks()
        {
            int ticks = 0;
            bool cleanedUp = false;
            var fiber = GameFiber.StartNew(() =>
            {
                try { while (true) { ticks++; GameFiber.Yield(); } }
                finally { cleanedUp = true; }
            });
            TestGame.RunFrames(2);

            fiber.Abort();
            TestGame.RunFrames(2);

            // ticks is 2 from the two frames before Abort. The aborted fiber does not count again,
            // yet its finally block still runs.
            Assert.Equal(2, ticks);
            Assert.True(cleanedUp);
            Assert.False(fiber.IsAlive);
        }

        [Fact]
        public void AFiberThatThrowsIsLoggedAndEndsWhileOthersGoOn()
        {
            int ticks = 0;
            var other = GameFiber.StartNew(() => { while (true) { ticks++; GameFiber.Yield(); } });
            var thrower = GameFiber.StartNew(() => throw new InvalidOperationException("thrown by the fiber under test"), "Thrower");
            TestGame.RunFrames(3);

            Assert.False(thrower.IsAlive);
            // The other fiber keeps running in all three frames although its neighbour threw.
            Assert.Equal(3, ticks);
            Assert.Contains("Unhandled exception in fiber \"Thrower\"", File.ReadAllText(Path.Combine(Game.InstallFolder, "RagePluginHook.log")));
            other.Abort();
        }

        [Fact]
        public void SleepingOutsideAFiberIsRefused()
        {
            // Outside any fiber CanSleepNow is false, and Sleep throws instead of blocking the
            // calling thread.
            Assert.False(GameFiber.CanSleepNow);
            Assert.Throws<InvalidOperationException>(() => GameFiber.Sleep(10));
        }
    }
}
