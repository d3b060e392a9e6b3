using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents a <see cref="Vehicle"/> auto-completer usable for console commands.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter(typeof(Vehicle))]
    [Serializable]
    public unsafe class ConsoleCommandAutoCompleterVehicle : ConsoleCommandAutoCompleterHandleable
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterVehicle"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterVehicle(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        protected override IHandleable[] GetHandleables() => World.GetAllVehicles();
    }
}
