using System;
using System.IO;

using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents an auto-completer to complete a console command parameter input as file name into a C# plugin.
    /// </summary>
    [Serializable]
    public unsafe class ConsoleCommandPluginFileNameParameterAutoCompleter : ConsoleCommandFileNameParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandPluginFileNameParameterAutoCompleter"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandPluginFileNameParameterAutoCompleter(Type type) : base(type, @"Plugins", x => true)
        {
            // The base call cannot reference an instance method, so an accept-all placeholder is
            // replaced here by the virtual CheckCondition, which lets subclasses narrow the
            // filter. The ".dll" comparison is ordinal and case-sensitive.
            Predicate = CheckCondition;
        }

        /// <summary>
        /// Checks if a file path input fit the condition to be processed for auto-complete options.
        /// </summary>
        /// <param name="filePath">The input file path.</param>
        /// <returns><c>true</c> if the input <paramref name="filePath"/> can be added to auto-complete options, <c>false</c> otherwise.</returns>
        protected virtual bool CheckCondition(string filePath) => Path.GetExtension(filePath) == ".dll";
    }
}
