using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
#pragma warning disable CS0169
    /// <summary>
    /// Represents a <see cref="Entity"/> auto-completer usable for console commands.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter(typeof(Entity))]
    [Serializable]
    public unsafe class ConsoleCommandAutoCompleterEntity : ConsoleCommandAutoCompleterHandleable
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterEntity"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterEntity(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        protected override IHandleable[] GetHandleables() => World.GetAllEntities();
    }
}
