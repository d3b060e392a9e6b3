using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
#pragma warning disable CS0169
    /// <summary>
    /// Represents an <see cref="Enum"/> auto-completer usable for console commands.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter(typeof(Enum))]
    [Serializable]
    public sealed unsafe class ConsoleCommandParameterAutoCompleterEnum : ConsoleCommandParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandParameterAutoCompleterEnum"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandParameterAutoCompleterEnum(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        public override sealed void UpdateOptions()
        {
            Options.Clear();
            // Enum.GetNames throws ArgumentException when Type is not an enum. Names come sorted
            // by underlying value, and aliases that share a value each get their own option.
            var enumNames = Enum.GetNames(Type);

            for (int i = 0; i < enumNames.Length; ++i)
                Options.Add(enumNames[i]);
        }
    }
}
