using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Rage.Attributes;
using Rage.ConsoleCommands;
using Rage.ConsoleCommands.AutoCompleters;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rage
{
	/// <summary>
	/// Main interface of interacting with the game console.
	/// </summary>
	[Serializable]
	public sealed class GameConsole : HookMarshalByRefObject
	{
		/// <summary>
		/// Command setup must run first, while Commands is still empty: InitializeHookCommands
		/// reaches its three commands as Commands[0] to [2].
		/// </summary>
		internal GameConsole()
		{
			InitializeHookCommands();
			InitializeHookVariables();
		}

		/// <summary>
		/// Gets the console commands, overloads of one name side by side.
		/// </summary>
		internal List<ConsoleCommand> Commands { get; } = new List<ConsoleCommand>();

		/// <summary>
		/// Gets the console variables.
		/// </summary>
		internal List<ConsoleVariable> Variables { get; } = new List<ConsoleVariable>();

		/// <summary>
		/// Adds a command, unless one of the same name has the same parameter types.
		/// </summary>
		/// <returns><see langword="true"/> if it was added.</returns>
		internal bool Add(ConsoleCommand command)
		{
			lock (Commands)
			{
				// Names match case-insensitively, and overloads of one name may coexist. Only a
				// second command with both the same name and the same parameter types is refused.
				if (Commands.Exists(other => string.Equals(other.Name, command.Name, StringComparison.OrdinalIgnoreCase) && other.HasSameParameterTypes(command)))
				{
					Print($"The console command {command.Name} already exists with the same parameter types; {command.Method.DeclaringType}.{command.Method.Name} is not added.");
					return false;
				}

				Commands.Add(command);
				return true;
			}
		}

		/// <summary>
		/// Removes the commands and variables of an assembly.
		/// </summary>
		internal void RemoveAll(Assembly assembly)
		{
			// An entry belongs to the assembly that declares its method or property, so removing a
			// plugin's assembly drops everything it registered.
			lock (Commands) Commands.RemoveAll(command => command.Method.Module.Assembly == assembly);
			lock (Variables) Variables.RemoveAll(variable => variable.Property.Module.Assembly == assembly);
		}

		/// <summary>
		/// Returns whether the game console currently should be open.
		/// </summary>
		/// <value>"true" if the console currently draws to the screen and receives input, otherwise "false".</value>
		public bool IsOpen
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Prints text to the game console.
		/// </summary>
		/// <param name="text">The text to print to console.</param>
		public void Print(string text)
		{
			Game.LogTrivial(text);
		}

		/// <summary>
		/// Prints empty line to the game console.
		/// </summary>
		public void Print()
		{
			Print(string.Empty);
		}

		/// <summary>
		/// Executes a line typed at the console.
		/// </summary>
		/// <param name="line">The line.</param>
		internal void Execute(string line)
		{
			try
			{
				// A trailing tab asks for completion and nothing is run. Every trailing tab is
				// stripped before completing.
				if (line.EndsWith("\t"))
				{
					Complete(line.TrimEnd('\t'));
					return;
				}

				// An unclosed quote throws FormatException here, which the catch below prints.
				List<string> words = Split(line);
				if (words.Count == 0) return;

				string name = words[0];
				string[] arguments = words.Skip(1).ToArray();
				ConsoleCommand[] overloads;
				// The overloads are copied out under the lock so a command can run outside it. A
				// command that adds or removes commands then does not change the array being
				// tried.
				lock (Commands) overloads = Commands.FindAll(command => string.Equals(command.Name, name, StringComparison.OrdinalIgnoreCase)).ToArray();
				ConsoleVariable variable;
				lock (Variables) variable = Variables.Find(candidate => string.Equals(candidate.Name, name, StringComparison.OrdinalIgnoreCase));

				// A command wins over a variable of the same name. The variable is reachable only
				// when no command has that name.
				if (overloads.Length > 0) ExecuteCommand(overloads, arguments);
				else if (variable == null) Print($"Error: unknown command or variable \"{name}\".");
				else if (arguments.Length == 0) Print($"{variable.Name} = {variable.Property.GetValue(null)}");
				else if (arguments.Length == 1) variable.ParseAndExecute(arguments[0]);
				else Print($"Error: {variable.Name} takes one value; {arguments.Length} were given.");
			}
			catch (Exception exception) when (exception is FormatException || exception is ArgumentException)
			{
				// Only format and argument errors are printed as console errors. Any other
				// exception leaves Execute.
				Print($"Error: {exception.Message}");
			}
		}

		/// <summary>
		/// Prints the options that the auto-completer of the parameter being typed gives for the word being typed, and runs nothing.
		/// </summary>
		private void Complete(string line)
		{
			List<string> words = Split(line);
			// After a trailing space, the word being typed is the next, still empty one. For
			// example, "LoadPlugin " gives ["LoadPlugin", ""], completing parameter 0.
			if (line.Length == 0 || char.IsWhiteSpace(line[line.Length - 1])) words.Add(string.Empty);
			// With a single word the name itself is being typed, and names are not completed.
			if (words.Count < 2) return;

			// The last word is being typed, and the first word is the name. For example, "cmd a b"
			// has 3 words, so it completes parameter 1.
			int index = words.Count - 2;
			var completers = new List<ConsoleCommandParameterAutoCompleter>();
			lock (Commands) completers.AddRange(Commands.Where(command => string.Equals(command.Name, words[0], StringComparison.OrdinalIgnoreCase) && index < command.Parameters.Count).Select(command => command.Parameters[index].AutoCompleter));
			// A variable takes one value, so it only offers completion for the first argument.
			lock (Variables) completers.AddRange(Variables.Where(variable => string.Equals(variable.Name, words[0], StringComparison.OrdinalIgnoreCase) && index == 0).Select(variable => variable.AutoCompleter));

			// Overloads can share a completer's options; each option value is printed once.
			var printed = new HashSet<string>();
			foreach (ConsoleCommandParameterAutoCompleter completer in completers.Where(completer => completer != null))
			{
				completer.UpdateOptions();
				foreach (AutoCompleteOption option in completer.GetApplicableOptions(words[words.Count - 1]))
					if (printed.Add(option.Value)) Print(option.Description == null ? option.Text : $"{option.Text} - {option.Description}");
			}
		}

		/// <summary>
		/// Runs the first overload whose parameters take the arguments; throws the first overload's error when none does.
		/// </summary>
		private static void ExecuteCommand(ConsoleCommand[] overloads, string[] arguments)
		{
			// firstError stays null only when overloads is empty. Execute calls this only with at
			// least one overload.
			Exception firstError = null;

			foreach (ConsoleCommand command in overloads)
			{
				try
				{
					// The first overload that parses the arguments runs, and the rest are skipped.
					// Other exception types leave at once without trying later overloads.
					command.ParseAndExecute(arguments);
					return;
				}
				catch (Exception exception) when (exception is FormatException || exception is ArgumentException)
				{
					// The first overload's error is the one reported, and later mismatches are
					// discarded.
					firstError ??= exception;
				}
			}

			throw firstError;
		}

		/// <summary>
		/// Splits a typed line into its words; a quoted word keeps its spaces.
		/// </summary>
		internal static List<string> Split(string line)
		{
			var words = new List<string>();
			var word = new StringBuilder();
			bool quoted = false, inWord = false;

			foreach (char ch in line)
			{
				// A quote toggles quoting and counts as part of a word, so "" yields an empty
				// word. Quotes may sit mid-word: a"b c"d gives "ab cd".
				if (ch == '"')
				{
					quoted = !quoted;
					inWord = true;
				}
				else if (char.IsWhiteSpace(ch) && !quoted)
				{
					// Runs of whitespace outside quotes produce no empty words. For example, say
					// "a b"  c gives ["say", "a b", "c"].
					if (inWord) words.Add(word.ToString());
					word.Clear();
					inWord = false;
				}
				else
				{
					word.Append(ch);
					inWord = true;
				}
			}

			if (quoted) throw new FormatException("A quote is not closed.");
			if (inWord) words.Add(word.ToString());
			return words;
		}

		protected override void InitializeHookCommands()
		{
			// This order fixes the commands' indices 0, 1 and 2, which the completer assignments
			// below rely on.
			foreach (string name in new[] { nameof(LoadPlugin), nameof(UnloadPlugin), nameof(RunCodeSnippet) })
			{
				MethodInfo method = typeof(GameConsole).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic);
				Add(ConsoleCommand.FromMethod(method, method.GetCustomAttribute<ConsoleCommandAttribute>()));
			}

			// The indices hold only if Commands was empty and all three Adds succeeded.
			Commands[0].Parameters[0].AutoCompleter = new ConsoleCommandPluginFileNameParameterAutoCompleter(typeof(string));
			Commands[1].Parameters[0].AutoCompleter = new ConsoleCommandLoadedPluginFileNameParameterAutoCompleter(typeof(string));
			Commands[2].Parameters[0].AutoCompleter = new ConsoleCommandCodeSnippetFileNameParameterAutoCompleter(typeof(string));
		}

		[ConsoleCommand("Loads a plugin from the Plugins folder.")]
		private static void LoadPlugin([ConsoleCommandParameter("The plugin's file name.", NoAutoCompletion = true)] string fileName)
		{
			string path = Path.Combine(PluginDomainLoader.PluginsFolder, fileName);
			if (File.Exists(path)) Hook.Post(() => PluginDomainLoader.Load(path));
			else Game.Console.Print($"Error: there is no plugin {path}.");
		}

		[ConsoleCommand("Unloads a loaded plugin.")]
		private static void UnloadPlugin([ConsoleCommandParameter("The plugin's file name.", NoAutoCompletion = true)] string fileName)
		{
			// The first loaded plugin whose file name matches, case-insensitively, is unloaded.
			Plugin plugin = Array.Find(PluginDomainLoader.LoadedPlugins, loaded => string.Equals(loaded.FileName, fileName, StringComparison.OrdinalIgnoreCase));
			if (plugin != null) Hook.Post(() => PluginDomainLoader.Unload(plugin, true));
			else Game.Console.Print($"Error: no loaded plugin has the file name {fileName}.");
		}

		[ConsoleCommand("Compiles a C# snippet from the snippets folder, a static class with a static Main(), and runs its Main.")]
		private static void RunCodeSnippet([ConsoleCommandParameter("The snippet's file name.", NoAutoCompletion = true)] string fileName)
		{
			// The folder comes from the snippet completer, so the command runs from the same
			// folder that completion lists.
			string path = Path.Combine(new ConsoleCommandCodeSnippetFileNameParameterAutoCompleter(typeof(string)).Folder, fileName);
			if (!File.Exists(path))
			{
				Game.Console.Print($"Error: there is no snippet {path}.");
				return;
			}

			// Snippets can use System, System.Core and the assembly that defines Game. The
			// assembly is built in memory, not written to disk.
			var options = new System.CodeDom.Compiler.CompilerParameters(new[] { "System.dll", "System.Core.dll", typeof(Game).Assembly.Location }) { GenerateInMemory = true };
			System.CodeDom.Compiler.CompilerResults results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromFile(options, path);
			// Warnings are dropped. Any error is printed and stops the run.
			System.CodeDom.Compiler.CompilerError[] errors = results.Errors.Cast<System.CodeDom.Compiler.CompilerError>().Where(error => !error.IsWarning).ToArray();
			foreach (System.CodeDom.Compiler.CompilerError error in errors) Game.Console.Print($"{fileName}({error.Line},{error.Column}): error {error.ErrorNumber}: {error.ErrorText}");
			if (errors.Length > 0) return;

			// Static classes are abstract and sealed in metadata. Main must take no parameters and
			// may be public or private. The first such type found is used.
			MethodInfo main = results.CompiledAssembly.GetTypes().Where(type => type.IsAbstract && type.IsSealed).Select(type => type.GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)).FirstOrDefault(method => method != null);
			if (main != null) ((Action)Delegate.CreateDelegate(typeof(Action), main))();
			else Game.Console.Print($"Error: {fileName} has no static class with a static Main().");
		}

		protected override void InitializeHookVariables()
		{
		}
	}
}
