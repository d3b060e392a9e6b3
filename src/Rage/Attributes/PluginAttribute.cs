namespace Rage.Attributes
{
	/// <summary>
	/// Indentifies an assembly as a <see cref="Plugin"/>.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
	[System.Serializable]
	public class PluginAttribute : System.Attribute
	{
		/// <summary>
		/// Name, Description, Author, EntryPoint and ExitPoint reject null in their setters. Every
		/// field except name still starts as null until set.
		/// </summary>
		private string name;
		private string description;
		private string author;
		private string entryPoint;
		private string exitPoint;
		private string defaultPedType;
		private string defaultVehicleType;
		private string defaultObjectType;
		private string supportUrl;
		private bool prefersSingleInstance;
		private bool shouldTickInPauseMenu;
		private string assemblyProbingPaths;

		/// <summary>
		/// Initializes a new instance of the <see cref="PluginAttribute"/> class.
		/// </summary>
		/// <param name="name">
		/// The name of the <see cref="Plugin"/>.
		/// <para>Cannot be null.</para>
		/// </param>
		public PluginAttribute(string name)
		{
			// Rejecting null here, as the Name setter does, keeps name non-null for the whole life
			// of the attribute.
			if (name == null)
				throw new System.ArgumentNullException(nameof(name));

			this.name = name;
		}

		/// <summary>
		/// Gets or sets the name of the <see cref="Plugin"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// Thrown if the specified <paramref name="value"/> is <see langword="null"/>.
		/// </exception>
		public string Name
		{
			get => name;
			set
			{
				if (value == null)
					throw new System.ArgumentNullException(nameof(value));

				name = value;
			}
		}

		/// <summary>
		/// Gets or sets the description of the <see cref="Plugin"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// Thrown if the specified <paramref name="value"/> is <see langword="null"/>.
		/// </exception>
		public string Description
		{
			// Null until set, even though the setter rejects null.
			get => description;
			set
			{
				if (value == null)
					throw new System.ArgumentNullException(nameof(value));

				description = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the author(s) of the <see cref="Plugin"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// Thrown if the specified <paramref name="value"/> is <see langword="null"/>.
		/// </exception>
		public string Author
		{
			get
			{
				// A null, empty or whitespace-only author reads as a fixed placeholder. GetAuthor
				// gives the stored value instead.
				string author = this.author;
				if (string.IsNullOrWhiteSpace(author))
					author = "unknown developer";
				return author;
			}

			set
			{
				if (value == null)
					throw new System.ArgumentNullException(nameof(value));

				author = value;
			}
		}

		/// <summary>
		/// Gets or sets the entry method of the <see cref="Plugin"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// Thrown if the specified <paramref name="value"/> is <see langword="null"/>.
		/// </exception>
		public string EntryPoint
		{
			// Null until set, even though the setter rejects null.
			get => entryPoint;
			set
			{
				if (value == null)
					throw new System.ArgumentNullException(nameof(value));

				entryPoint = value;
			}
		}

		/// <summary>
		/// Gets or sets the exit method of the <see cref="Plugin"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// Thrown if the specified <paramref name="value"/> is <see langword="null"/>.
		/// </exception>
		public string ExitPoint
		{
			// Null until set, even though the setter rejects null.
			get => exitPoint;
			set
			{
				if (value == null)
					throw new System.ArgumentNullException(nameof(value));

				exitPoint = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the <see cref="PedModel"/> to load with the <see cref="Plugin"/>.
		/// </summary>
		public string DefaultPedType
		{
			// Accepts null, unlike the setters above.
			get => defaultPedType;
			set => defaultPedType = value;
		}

		/// <summary>
		/// Gets or sets the name of the <see cref="VehicleModel"/> to load with the <see cref="Plugin"/>.
		/// </summary>
		public string DefaultVehicleType
		{
			get => defaultVehicleType;
			set => defaultVehicleType = value;
		}

		/// <summary>
		/// Gets or sets the name of the <see cref="ObjectModel"/> to load with the <see cref="Plugin"/>.
		/// </summary>
		public string DefaultObjectType
		{
			get => defaultObjectType;
			set => defaultObjectType = value;
		}

		/// <summary>
		/// Gets or sets the URL used to provide support for the <see cref="Plugin"/>.
		/// </summary>
		public string SupportUrl
		{
			get => supportUrl;
			set => supportUrl = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="Plugin"/> prefers a single instance.
		/// </summary>
		public bool PrefersSingleInstance
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get => prefersSingleInstance;
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set => prefersSingleInstance = value;
		}

		/// <summary>
		/// For internal use within RPH
		/// </summary>
		public bool ShouldTickInPauseMenu
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get => shouldTickInPauseMenu;
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set => shouldTickInPauseMenu = value;
		}

		/// <summary>
		/// Gets or sets the assembly probing paths.
		/// </summary>
		public string AssemblyProbingPaths
		{
			get => assemblyProbingPaths;
			set => assemblyProbingPaths = value;
		}

		/// <summary>
		/// Unlike Author, returns the raw value: null when never set, and whitespace as given.
		/// </summary>
		internal string GetAuthor()
		{
			return author;
		}
	}
}
