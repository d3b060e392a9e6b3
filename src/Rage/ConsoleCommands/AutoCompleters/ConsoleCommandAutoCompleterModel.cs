using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents a <see cref="Model"/> auto-completer usable for console commands.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter]
    [Serializable]
    public class ConsoleCommandAutoCompleterModel : ConsoleCommandParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterModel"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterModel(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        public override void UpdateOptions()
        {
            Options.Clear();
            var models = GetModels();
            // Entities are captured once before the model loop, so FindNearbyVehicle scans the
            // same array for every model instead of querying the world per model.
            var entities = World.GetAllEntities();

            for (int i = 0; i < models.Length; ++i)
            {
                var model = models[i];
                // The scan also runs for models that are not vehicles; it returns null for them,
                // since only Vehicle instances can match.
                var nearbyVehicle = FindNearbyVehicle(model);

                // The text is "<hash> (Vehicle)" or "<hash> (Ped)", with " <- <vehicle>" appended
                // when a nearby vehicle matched. Any model that is not a vehicle is labelled Ped.
                Options.Add(nearbyVehicle is null ? $"{model.Hash} ({(model.IsVehicle ? "Vehicle" : "Ped")})" : $"{model.Hash} ({(model.IsVehicle ? "Vehicle" : "Ped")}) <- {nearbyVehicle}");
            }

            Vehicle FindNearbyVehicle(Model model)
            {
                for (int j = 0; j < entities.Length; j++)
                {
                    var entity = entities[j];

                    // Only vehicles of this exact model that must be hotwired are considered.
                    if (entity is not Vehicle vehicle || vehicle.Model != model || !vehicle.MustBeHotwired)
                        continue;

                    // Returns the first match within 3.5 units in array order, not the closest
                    // one. A distance of 3.5 counts; 3.51 does not.
                    if (Game.LocalPlayer.Character.DistanceTo(vehicle) <= 3.5f)
                        return vehicle;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the array of <see cref="Model"/> objects to process for the options.
        /// </summary>
        /// <returns>The array of <see cref="Model"/> objects to process for the options.</returns>
        protected virtual Model[] GetModels() => Model.Models;
    }
}
