using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
#pragma warning disable CS0169
    /// <summary>
    /// Represents a <see cref="Ped"/> auto-completer usable for console commands.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter(typeof(Ped))]
    [Serializable]
    public unsafe class ConsoleCommandAutoCompleterPed : ConsoleCommandAutoCompleterHandleable
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterPed"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterPed(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        protected override IHandleable[] GetHandleables() => World.GetAllPeds();
    }
}
