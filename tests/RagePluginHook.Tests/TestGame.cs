using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using GTA5;
using Microsoft.CSharp;
using Rage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RagePluginHook.Tests
{
    /// <summary>
    /// The stand-in game, hooked once for all tests, with its frames run by the test's thread.
    /// </summary>
    internal static class TestGame
    {
        /// <summary>
        /// Lazy attaches the hook exactly once, on the first access from any test.
        /// </summary>
        private static readonly Lazy<GameProcess> Hooked = new Lazy<GameProcess>(() =>
        {
            var process = new GameProcess();
            Hook.Attach(process);
            return process;
        });

        internal static GameProcess Process => Hooked.Value;

        internal static void RunFrames(int count, float frameTime = 0.1f)
        {
            // Each frame advances time by frameTime, 0.1 s unless given.
            for (int i = 0; i < count; i++) Process.RunFrame(frameTime);
        }

        /// <summary>
        /// Compiles a plugin from its source into a new file, as a user builds one.
        /// </summary>
        internal static string CompilePlugin(string source, params string[] references)
        {
            // A new Guid in each name means no compile ever overwrites an earlier plugin file.
            string path = Path.Combine(Path.GetTempPath(), "plugin-" + Guid.NewGuid().ToString("N") + ".dll");
            // System.dll and the Rage assembly are always referenced, and extra references are
            // added after them.
            var options = new CompilerParameters(new[] { "System.dll", typeof(Game).Assembly.Location }.Concat(references).ToArray(), path);
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            // On failure, the compiler's output becomes the assertion's message.
            Assert.False(results.Errors.HasErrors, string.Join(Environment.NewLine, results.Output.Cast<string>()));
            return path;
        }
    }
}
