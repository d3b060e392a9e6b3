/*
 * Tests the console through Game.Console.Execute. The commands and the variable declared here by
 * attributes are registered with Game.AddConsoleCommands, and each line is run followed by one
 * frame. The result is read from the static Last field or from the last line of the hook's log
 * file. The tests cover argument parsing with defaults, quoting and case-insensitive names, and
 * enum, entity and model arguments. They also cover errors that leave the command unrun, a name
 * clash, and the auto-completers for peds and for loaded plugins.
 */
using System;
using System.IO;
using System.Linq;
using Rage;
using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;
using Xunit;

namespace RagePluginHook.Tests
{
    public class ConsoleTests
    {
        /// <summary>
        /// Each command writes a text of its arguments here; Run clears it first, so null
        /// afterwards means that no command ran.
        /// </summary>
        internal static string Last;

        [ConsoleCommand("Records its arguments.", Name = "TestRecord")]
        private static void Record(int count, float scale, string text, bool loud = true) => Last = $"{count}|{scale}|{text}|{loud}";

        /// <summary>
        /// Shares its name with Record; registering it is expected to be refused with an "already
        /// exists" log line, leaving Record as the one TestRecord command.
        /// </summary>
        [ConsoleCommand(Name = "TestRecord")]
        private static void RecordAgain(int count, float scale, string text, bool loud) => Last = "clash";

        [ConsoleCommand(Name = "TestWeather")]
        private static void Weather(WeatherType weather) => Last = weather.ToString();

        [ConsoleCommand(Name = "TestFollow")]
        private static void Follow(Entity target, Model model) => Last = $"{target.Model.Name}|{model.Name}";

        [ConsoleCommand(Name = "TestGreet")]
        private static void Greet(Ped ped) => Last = ped.Model.Name;

        [ConsoleVariable("A test variable.")]
        private static int TestLevel { get; set; } = 3;

        /// <summary>
        /// Gives what the command recorded, or null if none ran during the line's execution and the
        /// frame that follows it.
        /// </summary>
        private static string Run(string line)
        {
            Last = null;
            Game.Console.Execute(line);
            TestGame.RunFrames(1);
            return Last;
        }

        /// <summary>
        /// Reads the whole log each time; errors and a variable's printed value are expected as its
        /// last line.
        /// </summary>
        private static string LastLogLine() => File.ReadAllLines(Path.Combine(Game.InstallFolder, "RagePluginHook.log")).Last();

        [Fact]
        public void ATypedLineRunsTheCommandWithParsedArgumentsAndDefaults()
        {
            TestGame.RunFrames(1);
            Game.AddConsoleCommands(new[] { typeof(ConsoleTests) });

            Assert.Equal("7|2.5|hello there|True", Run("TestRecord 7 2.5 \"hello there\""));
            // The lower-case name still matches, "-1" and ".25" parse as 0.25-style numbers, and
            // the optional bool is given as false, giving "-1|0.25|x|False".
            Assert.Equal("-1|0.25|x|False", Run("testrecord -1 .25 x false"));
            Assert.Equal("Foggy", Run("TestWeather foggy"));
            Assert.Single(Game.Console.Commands, command => command.Name == "TestRecord");
            Assert.Contains("already exists", File.ReadAllText(Path.Combine(Game.InstallFolder, "RagePluginHook.log")));

            // A variable's name with a value sets it; the name alone prints it, here as "TestLevel
            // = 9".
            Run("TestLevel 9");
            Assert.Equal(9, TestLevel);
            Run("TestLevel");
            Assert.EndsWith("TestLevel = 9", LastLogLine());
        }

        [Theory]
        [InlineData("TestRecord seven 2.5 x", "is not a valid int")]
        [InlineData("TestRecord 7", "takes 3 to 4 arguments; 1 were given")]
        [InlineData("TestRecord 7 2.5 \"unclosed", "quote is not closed")]
        [InlineData("TestWeather Sunny", "is not a valid WeatherType")]
        [InlineData("NoSuchCommand 1", "unknown command or variable")]
        public void ABadLinePrintsAnErrorAndRunsNothing(string line, string error)
        {
            TestGame.RunFrames(1);
            Game.AddConsoleCommands(new[] { typeof(ConsoleTests) });

            // Null shows that no command body ran for the bad line.
            Assert.Null(Run(line));
            Assert.Contains(error, LastLogLine());
        }

        [Fact]
        public void EntitiesAndModelsAreParsedAndAPedParameterCompletesWithPedsOnly()
        {
            TestGame.RunFrames(1);
            Game.AddConsoleCommands(new[] { typeof(ConsoleTests) });
            var car = new Vehicle(new Model("police"), new Vector3(0f, 3000f, 0f), 0f);
            var ped = new Ped(new Model("a_f_y_tourist_01"), new Vector3(5f, 3000f, 0f), 0f);
            try
            {
                Assert.Equal("police|adder", Run($"TestFollow {car.Handle} adder"));
                // A model may be given by its hash number as well as by its name.
                Assert.Equal("a_f_y_tourist_01|bati", Run($"TestFollow {ped.Handle} {new Model("bati").Hash}"));
                Assert.Null(Run($"TestFollow {car.Handle} no_such_model"));
                Assert.Contains("no model no_such_model", LastLogLine());

                // Greet's Ped parameter must offer the ped's handle but not the vehicle's,
                // although both are entities.
                var completer = Game.Console.Commands.Find(command => command.Name == "TestGreet").Parameters[0].AutoCompleter;
                completer.UpdateOptions();
                Assert.Contains(completer.Options, option => option.Value == ped.Handle.ToString());
                Assert.DoesNotContain(completer.Options, option => option.Value == car.Handle.ToString());

                Assert.Null(Run("TestRecord 1 2 x f\t"));
                Assert.EndsWith("false", LastLogLine());
            }
            finally
            {
                // In finally so that the car and the ped are removed even when an assertion fails.
                car.Delete();
                ped.Delete();
            }
        }

        [Fact]
        public void TheLoadedPluginAutoCompleterOffersOnlyLoadedPlugins()
        {
            TestGame.RunFrames(1);
            Directory.CreateDirectory(PluginDomainLoader.PluginsFolder);
            // An empty file named as a plugin sits beside the copied test assembly; only the copy
            // is expected among the options.
            File.WriteAllText(Path.Combine(PluginDomainLoader.PluginsFolder, "NotLoaded.dll"), "");
            File.Copy(typeof(ConsoleTests).Assembly.Location, Path.Combine(PluginDomainLoader.PluginsFolder, "RagePluginHook.Tests.dll"), true);

            var completer = new ConsoleCommandLoadedPluginFileNameParameterAutoCompleter(typeof(string));
            completer.UpdateOptions();

            Assert.Equal(new[] { "RagePluginHook.Tests.dll" }, completer.Options.Select(option => option.Value).ToArray());
            // The option is found from "Tests", which is not the start of the file name.
            Assert.Equal("RagePluginHook.Tests.dll", completer.GetApplicableOption("Tests").Value);
            Directory.Delete(PluginDomainLoader.PluginsFolder, true);
        }
    }
}
