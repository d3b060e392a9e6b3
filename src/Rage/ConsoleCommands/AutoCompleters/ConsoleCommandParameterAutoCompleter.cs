using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Rage.Exceptions;

using SDC = System.Drawing;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents an abstract auto-completer usable for console commands.
    /// </summary>
    [Serializable]
    public unsafe abstract class ConsoleCommandParameterAutoCompleter : HookMarshalByRefObject
    {
        private Type _Type;
        private List<AutoCompleteOption> _Options;

        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandParameterAutoCompleter"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandParameterAutoCompleter(Type type)
        {
            // Unlike the Type setter, the constructor accepts a null type.
            _Type = type;
            // Each completer has one list instance. Options exposes it directly, so callers and
            // subclasses all mutate the same list.
            _Options = new List<AutoCompleteOption>();
        }

        /// <summary>
        /// Gets or sets the <see cref="Type"/> this instance is built for.
        /// </summary>
        public Type Type
        {
            get => _Type;
            set => _Type = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Gets the options can be supplied for the console command parameter this instance is built for.
        /// </summary>
        public List<AutoCompleteOption> Options => _Options;

        /// <summary>
        /// Finds the default <see cref="ConsoleCommandParameterAutoCompleter"/>-based <see cref="Type"/> for the specific console command parameter type.
        /// </summary>
        /// <param name="parameterType">The console command parameter <see cref="Type"/> used for finding an auto-completer type.</param>
        /// <returns>The default <see cref="ConsoleCommandParameterAutoCompleter"/>-based <see cref="Type"/> for the specific console command parameter type.</returns>
        public static Type FindDefaultAutoCompleterTypeForParameterType(Type parameterType)
        {
            var attr = ConsoleCommand.FindConsoleCommandParameterAutoCompleterTypesAttributeFromConsoleCommandParameterType(parameterType);

            // An empty attribute list means there is no default, so callers get null and must
            // handle it.
            if (attr.Types.Length == 0) return null;

            // The first type listed on the attribute is the default.
            return attr.Types[0];
        }

        /// <summary>
        /// Creates a <see cref="ConsoleCommandParameterAutoCompleter"/>-based <see cref="Type"/> from a <see cref="ConsoleCommandParameterAutoCompleter"/>-based <see cref="Type"/> and a console command parameter <see cref="Type"/>.
        /// </summary>
        /// <param name="autoCompleterParameterType">The <see cref="ConsoleCommandParameterAutoCompleter"/>-based <see cref="Type"/> manipulated for creation.</param>
        /// <param name="parameterType">The console command parameter <see cref="Type"/> manipulated for creation.</param>
        /// <returns>The <see cref="ConsoleCommandParameterAutoCompleter"/>-based <see cref="Type"/> created.</returns>
        public static ConsoleCommandParameterAutoCompleter CreateParameterAutoCompleterFromType(Type autoCompleterParameterType, Type parameterType)
        {
            if (autoCompleterParameterType == null)
                throw ConsoleCommand.CreateArgumentNullException(nameof(autoCompleterParameterType));

            if (parameterType == null)
                throw ConsoleCommand.CreateArgumentNullException(nameof(parameterType));

            // Only auto-completer types listed on the parameter type's attribute may be applied.
            // Anything else throws, with the allowed types in the message.
            Type[] allowedTypes = ConsoleCommand.FindConsoleCommandParameterAutoCompleterTypesAttributeFromConsoleCommandParameterType(parameterType).Types;

            if (!allowedTypes.Contains(autoCompleterParameterType))
                throw ConsoleCommand.CreateException($"Cannot apply {autoCompleterParameterType} to a console command parameter of type [{parameterType}], Only allowed values are {ConsoleCommand.ConvertConsoleCommandParameterAutoCompleterTypeArrayToString(allowedTypes)}", new InvalidOperationException());

            return ConsoleCommand.CreateConsoleCommandParameterAutoCompleterFromType(autoCompleterParameterType, parameterType);
        }

        /// <summary>
        /// Updates the available options from the <see cref="ConsoleCommandParameterAutoCompleter"/>.
        /// </summary>
        public abstract void UpdateOptions();

        /// <summary>
        /// Gets the <see cref="Options"/> that match the auto-completed parameter argument.
        /// </summary>
        /// <param name="argument">The auto-completed parameter argument.</param>
        /// <returns>The <see cref="Options"/> that match the auto-completed parameter argument.</returns>
        public virtual AutoCompleteOption[] GetApplicableOptions(string argument)
        {
            // Matching is an ordinal, case-sensitive substring test: "rue" matches "true", but
            // "True" does not. An empty argument matches every option, and a null argument throws
            // ArgumentNullException.
            return Options.Where(x => x.Option.Contains(argument)).ToArray();
        }

        /// <summary>
        /// Tries to get the an <see cref="Options"/> that match the auto-completed parameter argument.
        /// </summary>
        /// <param name="argument">The auto-completed parameter argument.</param>
        /// <returns>The <see cref="Options"/> that match the auto-completed parameter argument, <c>null</c> if not found.</returns>
        public virtual AutoCompleteOption GetApplicableOption(string argument)
        {
            // Unlike GetApplicableOptions, a null or empty argument yields null instead of
            // matching everything.
            if (string.IsNullOrEmpty(argument)) return null;

            // Returns the first match in list order, or null when no option contains the argument.
            return Options.Find(x => x.Option.Contains(argument));
        }
    }
}
