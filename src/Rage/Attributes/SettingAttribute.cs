namespace Rage.Attributes
{
	using System;

	/// <summary>
	/// An attribute used to identify the members of a <see cref="SettingsFile"/>.
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public class SettingAttribute : Attribute
	{
		/// <summary>
		/// These fields are assigned only in the constructor and the properties have no setters.
		/// After construction none of them is null, and none is reassigned.
		/// </summary>
		private string name;
		private object defaultValue;
		private Type type;

		/// <summary>
		/// Creates and initializes a new instance of the <see cref="SettingAttribute"/> class.
		/// </summary>
		/// <param name="name">
		/// The name of the setting.
		/// <para>Cannot be null.</para>
		/// </param>
		/// <param name="defaultValue">
		/// A <see cref="System.Object"/> containing the default value of the
		/// <see cref="SettingAttribute"/>, boxed to a supported data type.
		/// <para>RPH supports the following data types in a <see cref="SettingAttribute"/>:
		/// <see cref="System.Byte"/>, <see cref="System.Int16"/>, <see cref="System.Int32"/>, <see cref="System.Int64"/>, <see cref="System.UInt16"/>, <see cref="System.UInt32"/>, <see cref="System.UInt64"/>,
		/// <see cref="System.Single"/>, <see cref="System.Boolean"/>, <see cref="System.String"/>, and all <see cref="System.Enum"/>s.</para>
		/// <para>Specifying null will result in an exception.</para>
		/// <para>The enumeration type should be sufficiently small (ideally &lt;=32 items) to ensure that the UI can
		/// show all items.</para>
		/// </param>
		/// <param name="type">
		/// The <see cref="System.Type"/> of the <paramref name="defaultValue"/>.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if the specified <paramref name="name"/> or <paramref name="defaultValue"/> is <see langword="null"/>,
		/// or if the specified <paramref name="type"/> is <see langword="null"/>.
		/// </exception>
		public SettingAttribute(string name, object defaultValue, Type type)
		{
			// All three checks run before any field is assigned. Only null is rejected: an empty
			// or white-space name is accepted.
			if (name == null)
				throw new ArgumentNullException(nameof(name));
			if (defaultValue == null)
				throw new ArgumentNullException(nameof(defaultValue));
			if (type == null)
				throw new ArgumentNullException(nameof(type));

			this.name = name;
			// defaultValue is not checked against type, so a boxed 5 (an int) given with
			// typeof(float) is stored as given.
			this.defaultValue = defaultValue;
			this.type = type;
		}
		/// <summary>
		/// Gets the setting name.
		/// </summary>
		public string Name
		{
			get => name;
		}

		/// <summary>
		/// Gets the default value of the setting.
		/// </summary>
		public object DefaultValue
		{
			get => defaultValue;
		}

		/// <summary>
		/// Gets the type of the setting.
		/// </summary>
		public Type Type
		{
			get => type;
		}
	}
}
