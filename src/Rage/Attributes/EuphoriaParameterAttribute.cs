namespace Rage.Attributes
{
	using System;

	/// <summary>
	/// Indentifies a property of a <see cref="EuphoriaTask"/> as an accessible parameter for use with Euphoria script commands.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	[System.Serializable]
	public class EuphoriaParameterAttribute : System.Attribute
	{
		/// <summary>
		/// All fields stay null until set. The public constructor leaves Name null, and only the
		/// Name setter validates its input.
		/// </summary>
		private string name;
		private System.Type type;
		private object defaultValue, minimumValue, maximumValue;

		/// <summary>
		/// Creates a new instance of <see cref="EuphoriaParameterAttribute"/> indentifying a property of a <see cref="EuphoriaTask"/>
		/// as an accessible parameter for use with Euphoria script commands.
		/// </summary>
		public EuphoriaParameterAttribute()
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="EuphoriaParameterAttribute"/> with the specified name indentifying a property
		/// of a <see cref="EuphoriaTask"/> as an accessible parameter for use with Euphoria script commands.
		/// </summary>
		/// <param name="name">The parameter name.</param>
		internal EuphoriaParameterAttribute(string name)
		{
			// This constructor assigns the field directly and bypasses the Name setter, so a null
			// or blank name passed here is stored without the checks below.
			this.name = name;
		}

		/// <summary>
		/// Gets or sets the parameter name.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// Thrown if the specified <paramref name="value"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Thrown if the specified <paramref name="value"/> is an empty string or
		/// consists only of white-space characters.
		/// </exception>
		public string Name
		{
			get => name;

			set
			{
				// The null test comes first so that null gives ArgumentNullException, while "" or
				// "  " gives ArgumentException from the test below.
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				if (string.IsNullOrWhiteSpace(value))
					throw new ArgumentException("The name cannot be empty or consist of whitespace.", nameof(value));

				name = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Type"/> of the value of the parameter.
		/// </summary>
		public System.Type Type
		{
			get => type;
			// Type, DefaultValue, MinimumValue and MaximumValue are not checked against each
			// other; a default outside the minimum and maximum is stored as given.
			set => type = value;
		}

		/// <summary>
		/// Gets or sets the default value of the parameter.
		/// </summary>
		public object DefaultValue
		{
			get => defaultValue;
			set => defaultValue = value;
		}

		/// <summary>
		/// Gets or sets the minimum value of the parameter.
		/// </summary>
		public object MinimumValue
		{
			get => minimumValue;
			set => minimumValue = value;
		}

		/// <summary>
		/// Gets or sets the maximum value of the parameter.
		/// </summary>
		public object MaximumValue
		{
			get => maximumValue;
			set => maximumValue = value;
		}
	}
}
