/// <summary>
/// An attribute used to register a <see cref="PluginDomainLoader"/> heuristics scanner.
/// Heuristics scanners will be instantiated to search each <see cref="Plugin"/> for potentially malicious code.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
[System.Serializable]
internal class HeuristicsScannerAttribute : System.Attribute
{
	private System.Type heuristicsScannerType;
	private object[] arguments;

	/// <summary>
	/// Creates a new instance of <see cref="HeuristicsScannerAttribute"/> with the specified
	/// <paramref name="heuristicsScannerType"/>.
	/// The type should be derived from <see cref="HeuristicsScanner"/>.
	/// </summary>
	public HeuristicsScannerAttribute(System.Type heuristicsScannerType, params object[] arguments)
	{
		// Unlike the setter, the constructor stores the type with no null check, so
		// HeuristicsScannerType can still be null here.
		this.heuristicsScannerType = heuristicsScannerType;
		// The params array is stored by reference: no extra arguments gives an empty array, while
		// an explicit null stores null.
		this.arguments = arguments;
	}

	///<summary>
	/// The <see cref="Type"/> of the heuristics scanner.
	/// The type should be derived from <see cref="HeuristicsScanner"/>.
	///</summary>
	public System.Type HeuristicsScannerType
	{
		get => heuristicsScannerType;
		set
		{
			if (value == null)
				throw new System.ArgumentNullException(nameof(value));

			heuristicsScannerType = value;
		}
	}

	///<summary>
	/// The collection of arguments passed to the heuristics scanner constructor.
	///</summary>
	public object[] Arguments
	{
		get => arguments;
		// No null check, so Arguments may become null.
		set => arguments = value;
	}
}
