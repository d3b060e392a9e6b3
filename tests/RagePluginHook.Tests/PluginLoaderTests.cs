/*
 * Loads plugins, compiled from source into temporary files, into the shared test game through
 * PluginDomainLoader. The tests then check what unloading does, that a plugin can unload itself,
 * that a dependency kept only in a probing folder is found, and that an assembly without the
 * Plugin attribute is refused. Each test runs a frame first so the game is hooked before any
 * plugin code touches it.
 */
using System.IO;
using System.Linq;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class PluginLoaderTests
    {
        /// <summary>
        /// The entry point creates two peds and makes only the first persistent. It then yields
        /// every frame and asks to be unloaded when Game.FrameCount % 1000 is 999. The exit point
        /// writes the log line that the first test looks for.
        /// </summary>
        private const string Source = @"
using Rage;
using Rage.Attributes;

[assembly: Plugin(""Loader Test"", EntryPoint = ""LoaderTest.Start"", ExitPoint = ""LoaderTest.Stop"")]

public static class LoaderTest
{
    public static void Start()
    {
        var kept = new Ped(new Model(""a_m_y_business_01""), new Vector3(1f, 2f, 3f), 0f);
        kept.IsPersistent = true;
        new Ped(new Model(""a_f_y_tourist_01""), new Vector3(4f, 5f, 6f), 0f);
        while (true)
        {
            if (Game.FrameCount % 1000 == 999) Game.UnloadActivePlugin();
            GameFiber.Yield();
        }
    }

    public static void Stop()
    {
        Game.LogTrivial(""Loader Test stopped"");
    }
}";

        [Fact]
        public void UnloadingRunsTheExitPointAbortsTheFibersAndDeletesWhatWasNotMadePersistent()
        {
            TestGame.RunFrames(1);
            Plugin plugin = PluginDomainLoader.Load(TestGame.CompilePlugin(Source));
            // Gives the entry fiber one frame to run and create its peds.
            TestGame.RunFrames(1);

            // X below 5 and Z above 2 keep (1,2,3) and (4,5,6), and the later validity check
            // expects the persistent ped to come first.
            Ped[] created = Game.EntityPoolProvider.GetAll<Ped>().Where(ped => ped.Position.X < 5f && ped.Position.Z > 2f).ToArray();
            Assert.Equal(2, created.Length);
            Assert.Single(GameFiber.GetFibers(plugin));

            PluginDomainLoader.Unload(plugin, true);

            Assert.Empty(GameFiber.GetFibers(plugin));
            Assert.DoesNotContain(plugin, PluginDomainLoader.LoadedPlugins);
            Assert.Equal(new[] { true, false }, created.Select(ped => ped.IsValid()).ToArray());
            Assert.Contains("Loader Test stopped", File.ReadAllText(Path.Combine(Game.InstallFolder, "RagePluginHook.log")));
            // The persistent ped outlives the unload, so the test deletes it to keep it out of
            // later tests on the same game.
            created[0].Delete();
        }

        [Fact]
        public void APluginUnloadsItselfThroughGame()
        {
            TestGame.RunFrames(1);
            Plugin plugin = PluginDomainLoader.Load(TestGame.CompilePlugin(Source));
            // Counts the frames to the next multiple of 1000: at frame 2345 that is 655, and at an
            // exact multiple it is 1000. The two extra frames run past the boundary where the
            // plugin asks to be unloaded.
            uint frames = 1000 - TestGame.Process.FrameCount % 1000;
            TestGame.RunFrames((int)frames + 2);

            Assert.DoesNotContain(plugin, PluginDomainLoader.LoadedPlugins);
            Assert.Empty(GameFiber.GetFibers(plugin));
        }

        [Fact]
        public void APluginsTypesFindTheAssembliesInItsProbingPaths()
        {
            TestGame.RunFrames(1);
            string library = TestGame.CompilePlugin("public class Base { }");
            string folder = "Probed-" + Path.GetFileNameWithoutExtension(library);
            string plugin = TestGame.CompilePlugin($@"[assembly: Rage.Attributes.Plugin(""Probe Test"", AssemblyProbingPaths = ""{folder}"")]
public class Derived : Base {{ }}
public static class EntryPoint {{ public static void Main() {{ }} }}", library);
            Directory.CreateDirectory(Path.Combine(Game.InstallFolder, folder));
            // Moving the library into the folder named by AssemblyProbingPaths leaves that folder
            // as the only place where Derived's base type can be found.
            File.Move(library, Path.Combine(Game.InstallFolder, folder, Path.GetFileName(library)));

            Plugin loaded = PluginDomainLoader.Load(plugin);
            Assert.NotNull(loaded);
            PluginDomainLoader.Unload(loaded, false);
        }

        [Fact]
        public void AnAssemblyWithoutThePluginAttributeIsNotLoaded()
        {
            Assert.Null(PluginDomainLoader.Load(TestGame.CompilePlugin("public static class EntryPoint { public static void Main() { } }")));
        }
    }
}
