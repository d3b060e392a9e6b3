using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Management;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.CSharp;
using Rage.ConsoleCommands;
using Rage.Native;

using RageHash = System.UInt32;

namespace Rage.ConsoleCommands
{
	#nullable enable

	#pragma warning disable CA1010

	[Serializable]
    public sealed class ConsoleCommand : HookMarshalByRefObject
    {
		/// <summary>
		/// Occurs when the command is executed.
		/// </summary>
		public event EventHandler<ConsoleCommandExecutedEventArgs> Executed;
		
		/// <summary>
		/// Gets the <see cref="object"/> that actually implements this <see cref="ConsoleCommand"/>.
		/// </summary>
		/// <value>The source.</value>
		public object Source { get { throw null; } set { throw null; } }

		/// <summary>
		/// Gets or sets the name of the command.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get { throw null; } set { throw null; } }

		/// <summary>
		/// Gets or sets the description of the command.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get { throw null; } set { throw null; } }

		/// <summary>
		/// Gets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public List<ConsoleCommandParameter> Parameters { get { throw null; } }

		/// <summary>
		/// Gets or sets the method.
		/// </summary>
		/// <value>The method.</value>
		public MethodInfo Method { get { throw null; } set { throw null; } }

		/// <summary>
		/// Determines whether this <see cref="ConsoleCommand"/> has the same parameter types as another one.
		/// </summary>
		/// <param name="consoleCommand">The other command.</param>
		/// <returns><see langword="true" /> if the parameters match, otherwise <see langword="false"/>.</returns>
		public bool HasSameParameterTypes(ConsoleCommand consoleCommand) { throw null; }

		/// <summary>
		/// Executes this instance.
		/// </summary>
		/// <param name="arguments">The arguments.</param>
		public void Execute(params object[] arguments) { throw null; }

		/// <summary>
		/// Parses the and execute the specified arguments.
		/// </summary>
		/// <param name="arguments">Arguments as <see cref="string"/>.</param>
		public void ParseAndExecute(params string[] arguments) { throw null; }

		/// <summary>
		/// Finds the auto-completer types that support a console command parameter type: each loaded class marked with
		/// <see cref="Attributes.ConsoleCommandParameterAutoCompleterAttribute"/> whose supported types hold that type or a base of it.
		/// </summary>
		/// <param name="parameterType">The console command parameter <see cref="Type"/>.</param>
		internal static Attributes.ConsoleCommandParameterAutoCompleterTypesAttribute FindConsoleCommandParameterAutoCompleterTypesAttributeFromConsoleCommandParameterType(Type parameterType)
		{
			var types = new List<Type>();

			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] assemblyTypes;
				try { assemblyTypes = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException) { continue; }

				foreach (Type type in assemblyTypes)
				{
					if (type.IsAbstract || !typeof(AutoCompleters.ConsoleCommandParameterAutoCompleter).IsAssignableFrom(type)) continue;

					var attribute = type.GetCustomAttribute<Attributes.ConsoleCommandParameterAutoCompleterAttribute>();
					if (attribute?.SupportedTypes != null && Array.Exists(attribute.SupportedTypes, supported => supported.IsAssignableFrom(parameterType)))
						types.Add(type);
				}
			}

			return new Attributes.ConsoleCommandParameterAutoCompleterTypesAttribute(types.ToArray());
		}

		internal static ArgumentNullException CreateArgumentNullException(string parameterName) => new ArgumentNullException(parameterName);

		internal static Exception CreateException(string message, Exception innerException) => new ArgumentException(message, innerException);

		internal static string ConvertConsoleCommandParameterAutoCompleterTypeArrayToString(Type[] types) => string.Join(", ", Array.ConvertAll(types, type => type.Name));

		internal static AutoCompleters.ConsoleCommandParameterAutoCompleter CreateConsoleCommandParameterAutoCompleterFromType(Type autoCompleterParameterType, Type parameterType)
		{
			return (AutoCompleters.ConsoleCommandParameterAutoCompleter)Activator.CreateInstance(autoCompleterParameterType, parameterType);
		}
    }
    #pragma warning restore CA1010
}
namespace Rage.ConsoleCommands
{
	#nullable enable

	[Serializable]
    public sealed class ConsoleCommandParameter : HookMarshalByRefObject
    {
        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the description of the parameter.
        /// </summary>
        /// <value>The description.</value>
        public string? Description { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type.</value>
        public ConsoleCommandParameterType Type { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the type of the custom.
        /// </summary>
        /// <value>The type of the custom.</value>
        public Type? CustomType { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets the <see cref="CustomType"/> keyword.
        /// </summary>
        /// <value>The custom type keyword.</value>
        public string? CustomTypeNameOrKeyword { get { throw null; } }

        /// <summary>
        /// Gets or sets the auto completer.
        /// </summary>
        /// <value>The auto completer.</value>
        public AutoCompleters.ConsoleCommandParameterAutoCompleter? AutoCompleter { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public object? DefaultValue { get { throw null; } set { throw null; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleCommandParameter"/> class.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="description">The description of the parameter.</param>
        /// <param name="type">The type of the parameter.</param>
        public ConsoleCommandParameter(string name, string? description, Type type) { throw null; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleCommandParameter"/> class.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="description">The description of the parameter.</param>
        /// <param name="type">The type of the parameter.</param>
        public ConsoleCommandParameter(string name, string? description, ConsoleCommandParameterType type) { throw null; }

        /// <summary>
        /// Gets argument parser for this parameter.
        /// </summary>
        public ArgumentParsers.ConsoleCommandArgumentParser? GetArgumentParser() { throw null; }

        /// <summary>
        /// Parses the argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        public object ParseArgument(string argument) { throw null; }
	}
}
namespace Rage.ConsoleCommands
{
    #nullable enable

    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Rage.Attributes;
    using Rage.ConsoleCommands.AutoCompleters;

	[Serializable]
    public sealed class ConsoleVariable
    {
        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        public object Source { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the description of the variable.
        /// </summary>
        /// <value>The description.</value>
        public string? Description { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the property that belongs to this console variable.
        /// </summary>
        /// <value>The property.</value>
        public PropertyInfo Property { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public object DefaultValue { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets whether or not the default value of this variable has been set.
        /// </summary>
        /// <value><see langword="true" /> if the default value of the variable has been set, otherwise <see langword="false"/>.</value>
        public bool HasDefaultValueBeenSet { get { throw null; } }

        /// <summary>
        /// Gets or sets the auto completer.
        /// </summary>
        /// <value>The auto completer.</value>
        public ConsoleCommandParameterAutoCompleter? AutoCompleter { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets a value indicating whether [initialize delayed].
        /// </summary>
        /// <value><c>true</c> if [initialize delayed]; otherwise, <c>false</c>.</value>
        public bool InitializeDelayed { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        public bool IsHidden { get { throw null; } set { throw null; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is transient.
        /// </summary>
        /// <value><c>true</c> if this instance is transient; otherwise, <c>false</c>.</value>
        public bool IsTransient { get { throw null; } set { throw null; } }

        /// <summary>
        /// Executes the specified argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        public void Execute(object argument) { throw null; }

        /// <summary>
        /// Parses the and execute ths specified argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        public void ParseAndExecute(string argument) { throw null; }
    }
}
namespace Rage.ConsoleCommands.ArgumentParsers
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using Rage.Attributes;

	#nullable enable

	public abstract class ConsoleCommandArgumentParser
	{
        /// <summary>
        /// Parses the argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        public abstract object Parse(string argument);
	}

    public sealed class ConsoleCommandArgumentParserInteger : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) { throw null; }
    }
    
    public sealed class ConsoleCommandArgumentParserFractional : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) { throw null; }
    }
    
	[Attributes.ConsoleCommandArgumentParser(new[] { typeof(Ped) })]    
    public sealed class ConsoleCommandArgumentParserPed : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) { throw null; }
    }
    
	[Attributes.ConsoleCommandArgumentParser(new[] { typeof(Vehicle) })]
    public sealed class ConsoleCommandArgumentParserVehicle : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) { throw null; }
    }
}
