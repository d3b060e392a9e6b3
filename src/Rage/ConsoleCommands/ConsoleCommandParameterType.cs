using System;

namespace Rage.ConsoleCommands
{
    #nullable enable

    #region Enums

    /// <summary>
    /// Specifies the basic type of a console command parameter.
    /// </summary>
    #pragma warning disable CA1717
    public enum ConsoleCommandParameterType
    {
        /// <summary>
        /// Any <see cref="string"/>.
        /// </summary>
        Any = 0,

        /// <summary>
        /// Any <see cref="int"/>.
        /// </summary>
        Integer = 1,

        /// <summary>
        /// Any fractional number like <see cref="float"/>, <see cref="double"/> or <see cref="decimal"/>.
        /// </summary>
        Fractional = 2,

        /// <summary>
        /// Any <see cref="string"/>.
        /// </summary>
        String = 3,

        /// <summary>
        /// A custom type which specifies a specific type.
        /// </summary>
        Custom = 4,
    }
    #endregion
    #pragma warning restore CA1717
}
namespace Rage.ConsoleCommands
{
    using System;
    using Rage.Attributes;
    using Rage.ConsoleCommands.AutoCompleters;

    #nullable enable

    // An option the console can offer while completing a parameter. Option always returns Value,
    // so Value is the text that gets completed; Text is stored separately and matches Value only
    // when built from a single string. A plain string converts to an option with that string as
    // both, no description and no Order.
    [Serializable]
    #pragma warning disable CA1010
    public sealed class AutoCompleteOption
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string? Description { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteOption"/> class.
        /// </summary>
        public AutoCompleteOption(string value, string text, string? description) => (Value, Text, Description) = (value, text, description);

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteOption"/> class for an option that names an <see cref="IHandleable"/>.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="order">Gives the ordering value of the option.</param>
        /// <param name="option">The option, the text that the console completes.</param>
        public AutoCompleteOption(string description, Func<OptionHandleablePair, float> order, string option) : this(option, option, description)
        {
            // Order is get-only, so this is the only place it is set; options from the other
            // constructor or the string conversion have a null Order, and anything sorting by it
            // must allow for that.
            Order = order;
        }

        /// <summary>
        /// Gets the option, the text that the console completes.
        /// </summary>
        public string Option => Value;

        /// <summary>
        /// Gets the ordering value of the option, if any.
        /// </summary>
        public Func<OptionHandleablePair, float>? Order { get; }

        /// <summary>
        /// Performs an implicit conversion from <see cref="string"/> to an <see cref="AutoCompleteOption"/> whose value and text are that string.
        /// </summary>
        /// <param name="option">The option.</param>
        public static implicit operator AutoCompleteOption(string option) => new AutoCompleteOption(option, option, null);
    }
    #pragma warning restore CA1010
}
