namespace Rage.Attributes
{
	/// <summary>
	/// Loads the attributed <see cref="IConsoleCommandParameterAutoCompleter"/> into memory by <see cref="PluginDomainLoader"/> when loading this <see cref="Plugin"/>.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	[System.Serializable]
	public class ConsoleCommandParameterAutoCompleterAttribute : System.Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConsoleCommandParameterAutoCompleterAttribute"/> class.
		/// </summary>
		/// <param name="supportedTypes">The <see cref="Array"/> of <see cref="Type"/> objects containing the supported <see cref="Type"/>s.</param>
		public ConsoleCommandParameterAutoCompleterAttribute(params System.Type[] supportedTypes)
		{
			// The caller's array is stored, not copied. With no arguments this is an empty array,
			// and with an explicit null it is null.
			this.supportedTypes = supportedTypes;
		}

		/// <summary>
		/// Gets the <see cref="Type"/> supported by the <see cref="IConsoleCommandParameterAutoCompleter"/>.
		/// </summary>
		/// <seealso cref="SupportedTypes"/>
		public System.Type[] SupportedTypes
		{
			get => supportedTypes;
			// The setter accepts null and replaces the whole array.
			set => supportedTypes = value;
		}

		private System.Type[] supportedTypes;
	}
}
