using System;
using System.Linq;

using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents an abstract auto-completer that handles the options from a string array of <see cref="IHandleable"/> objects usable for console commands.
    /// </summary>
    [Serializable]
    public abstract unsafe class ConsoleCommandAutoCompleterHandleable : ConsoleCommandParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterHandleable"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterHandleable(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        public override void UpdateOptions()
        {
            // Options is rebuilt from scratch on every call, so entities that disappeared since
            // the last refresh drop out.
            Options.Clear();
            // The array is fetched once per refresh. Entities created while the loop runs are
            // listed only on the next call.
            var handleables = GetHandleables();

            for (int i = 0; i < handleables.Length; ++i)
            {
                var handleable = handleables[i];

                // A rejected handleable is skipped entirely. Subclasses filter here rather than in
                // GetHandleables.
                if (!CheckHandleable(handleable)) continue;

                // Every handleable must also be ISpatial; otherwise the cast throws
                // InvalidCastException and leaves Options half-filled. The option text is the
                // handle in decimal, which OrderOptions parses back with uint.Parse and looks up
                // among all world entities; First throws if that entity is gone by then. With the
                // default description, a distance of exactly 10.0 reads "Nearby: True" and 10.01
                // reads "Nearby: False".
                Options.Add(new(GetDecription(handleable, Game.LocalPlayer.Character, Game.LocalPlayer.Character.DistanceTo(((ISpatial)handleable).Position)),
                               OrderOptions, handleable.Handle.ToString()));
            }
        }

        /// <summary>
        /// Gets the array of <see cref="IHandleable"/> objects to process for the options.
        /// </summary>
        /// <returns>The array of <see cref="IHandleable"/> objects to process for the options.</returns>
        protected abstract IHandleable[] GetHandleables();

        /// <summary>
        /// Checks if the input <see cref="IHandleable"/> object should add the option.
        /// </summary>
        /// <param name="handleable">The <see cref="IHandleable"/> object to check.</param>
        /// <remarks>
        /// Successful check is on returning <c>true</c>.
        /// </remarks>
        /// <returns>
        /// <c>true</c> if the <paramref name="handleable"/> object can add the option, <c>false</c> otherwise.
        /// </returns>
        protected virtual bool CheckHandleable(IHandleable handleable) => true;

        /// <summary>
        /// Gets the auto-complete option description for the input <see cref="IHandleable"/> object.
        /// </summary>
        /// <param name="handleable">The <see cref="IHandleable"/> object that the option is about to be added.</param>
        /// <param name="playerPed">The current <see cref="Ped"/> of the local player.</param>
        /// <param name="distanceToPlayer">The distance between the <see cref="Ped"/> of the local player and the <paramref name="handleable"/> object.</param>
        /// <returns>
        /// The description string representing the auto-complete option.
        /// </returns>
        protected virtual string GetDecription(IHandleable handleable, Ped playerPed, float distanceToPlayer) => $"Type: {handleable.GetType()}, Nearby: {(distanceToPlayer <= 10.0f)}";

        /// <summary>
        /// Gets the ordering value of an auto-complete option.
        /// </summary>
        /// <param name="option">The option to order.</param>
        /// <returns>The distance between the option's entity and the local player.</returns>
        protected float OrderOptions(OptionHandleablePair option) => World.GetAllEntities().First(entity => entity.Handle == uint.Parse(option.Option)).DistanceTo(Game.LocalPlayer.Character);
    }
}
