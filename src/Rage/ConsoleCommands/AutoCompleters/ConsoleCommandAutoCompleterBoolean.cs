using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
#pragma warning disable CS0169
    /// <summary>
    /// Represents a <see cref="bool"/> auto-completer usable for console commands.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter(typeof(bool))]
    [Serializable]
    public sealed unsafe class ConsoleCommandAutoCompleterBoolean : ConsoleCommandParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterBoolean"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterBoolean(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        public override sealed void UpdateOptions()
        {
            // Clearing first keeps repeated refreshes from stacking duplicates. The list always
            // ends as exactly "true" then "false", both lowercase.
            Options.Clear();
            Options.Add("true");
            Options.Add("false");
        }
    }
}
