namespace Rage.Attributes
{
	/// <summary>
	/// Holds the <see cref="ConsoleCommands.AutoCompleters.ConsoleCommandParameterAutoCompleter"/>-based types that may complete a console command parameter of one type.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
	[System.Serializable]
	public class ConsoleCommandParameterAutoCompleterTypesAttribute : System.Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConsoleCommandParameterAutoCompleterTypesAttribute"/> class.
		/// </summary>
		/// <param name="types">The auto-completer types, the default one first.</param>
		public ConsoleCommandParameterAutoCompleterTypesAttribute(params System.Type[] types)
		{
			// Stored as passed, without checks. It may be empty, or null when a null array is
			// passed, and the default exists only when at least one type is given.
			Types = types;
		}

		/// <summary>
		/// Gets the auto-completer types, the default one first.
		/// </summary>
		public System.Type[] Types { get; }
	}
}
