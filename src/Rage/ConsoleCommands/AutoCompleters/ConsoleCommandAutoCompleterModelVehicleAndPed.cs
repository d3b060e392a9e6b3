using System;
using System.Collections.Generic;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents a <see cref="Model"/> auto-completer usable for console commands, which only lists the <see cref="Model"/> objects if they can be used for vehicle or ped respectively.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter]
    [Serializable]
    public sealed unsafe class ConsoleCommandAutoCompleterModelVehicleAndPed : ConsoleCommandAutoCompleterModel
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterModelVehicleAndPed"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterModelVehicleAndPed(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        protected sealed override Model[] GetModels()
        {
            var models = Model.Models;
            // The list stays null until the first match, so a refresh that matches nothing
            // allocates no list.
            List<Model> result = null;

            for (int i = 0; i < models.Length; ++i)
            {
                var model = models[i];

                // Type is compared for exact equality. A subclass of Vehicle or Ped, or any other
                // type, matches no model.
                if ((model.IsVehicle && Type == typeof(Vehicle)) || (model.IsPed && Type == typeof(Ped)))
                {
                    // Capacity is the full model count, so adding never has to grow the list.
                    result ??= new(models.Length);
                    result.Add(model);
                }
            }

            // When nothing matched, an empty array is returned, never null, so the base loop can
            // rely on Length.
            return result?.ToArray() ?? Array.Empty<Model>();
        }
    }
}
