using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents a <see cref="Vehicle"/> auto-completer usable for console commands, which only lists the vehicles alive.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter(typeof(Vehicle))]
    [Serializable]
    public sealed unsafe class ConsoleCommandAutoCompleterVehicleAliveOnly : ConsoleCommandAutoCompleterVehicle
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterVehicleAliveOnly"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterVehicleAliveOnly(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        protected sealed override bool CheckHandleable(IHandleable handleable) => handleable is Vehicle vehicle && vehicle.Health > 0.0f;
    }
}
