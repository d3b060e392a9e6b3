using System;
using System.IO;
using System.Windows.Forms;

using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents an auto-completer to complete a console command parameter input as file name into a C# code snippet.
    /// </summary>
    [Serializable]
    public unsafe class ConsoleCommandCodeSnippetFileNameParameterAutoCompleter : ConsoleCommandFileNameParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandCodeSnippetFileNameParameterAutoCompleter"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandCodeSnippetFileNameParameterAutoCompleter(Type type) : base(type, @"RagePluginHook\Snippets", x => true)
        {
            // C# does not allow an instance method in the base constructor call, so the base
            // receives an accept-all placeholder that is replaced here. Because CheckCondition is
            // virtual, subclasses can refine the filter. The extension test is ordinal and
            // case-sensitive, so ".CS" files are not listed.
            Predicate = CheckCondition;
        }

        /// <summary>
        /// Checks if a file path input fit the condition to be processed for auto-complete options.
        /// </summary>
        /// <param name="filePath">The input file path.</param>
        /// <returns><c>true</c> if the input <paramref name="filePath"/> can be added to auto-complete options, <c>false</c> otherwise.</returns>
        unsafe protected virtual bool CheckCondition(string filePath) => Path.GetExtension(filePath) == ".cs";
    }
}
