using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents a <see cref="Ped"/> auto-completer usable for console commands, which only lists the peds alive.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter(typeof(Ped))]
    [Serializable]
    public sealed unsafe class ConsoleCommandAutoCompleterPedAliveOnly : ConsoleCommandAutoCompleterPed
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterPedAliveOnly"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterPedAliveOnly(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        protected sealed override bool CheckHandleable(IHandleable handleable) => handleable is Ped ped && ped.IsAlive;
    }
}
