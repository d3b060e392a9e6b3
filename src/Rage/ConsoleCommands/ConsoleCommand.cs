using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Linq;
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
		public object Source { get; set; }

		/// <summary>
		/// Gets or sets the name of the command.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the description of the command.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public List<ConsoleCommandParameter> Parameters { get; } = new List<ConsoleCommandParameter>();

		/// <summary>
		/// Gets or sets the method.
		/// </summary>
		/// <value>The method.</value>
		public MethodInfo Method { get; set; }

		/// <summary>
		/// Determines whether this <see cref="ConsoleCommand"/> has the same parameter types as another one.
		/// </summary>
		/// <param name="consoleCommand">The other command.</param>
		/// <returns><see langword="true" /> if the parameters match, otherwise <see langword="false"/>.</returns>
		public bool HasSameParameterTypes(ConsoleCommand consoleCommand) => consoleCommand.Parameters.Count == Parameters.Count && Parameters.TrueForAll(parameter => consoleCommand.Parameters[Parameters.IndexOf(parameter)].ParameterType == parameter.ParameterType);

		/// <summary>
		/// Executes this instance.
		/// </summary>
		/// <param name="arguments">The arguments.</param>
		public void Execute(params object[] arguments)
		{
			// The method runs on a new fiber named after the command. Executed is raised only when
			// the call succeeds; a failure inside the method is printed, not rethrown.
			var fiber = new GameFiber(() =>
			{
				try
				{
					// The target is null, so Method has to be static.
					Method.Invoke(null, arguments);
				}
				catch (TargetInvocationException exception)
				{
					Game.Console.Print($"{Name} failed: {exception.InnerException}");
					return;
				}

				Executed?.Invoke(this, new ConsoleCommandExecutedEventArgs(this, arguments));
			}, Name);

			// The fiber is credited to the plugin whose assembly declares the method; Array.Find
			// gives null if there is none.
			fiber.Plugin = Array.Find(PluginDomainLoader.LoadedPlugins, plugin => plugin.Assembly == Method.Module.Assembly);
			fiber.Start();
		}

		/// <summary>
		/// Parses the and execute the specified arguments.
		/// </summary>
		/// <param name="arguments">Arguments as <see cref="string"/>.</param>
		public void ParseAndExecute(params string[] arguments)
		{
			// Required arguments are counted from the method's own parameters, while the upper
			// bound comes from Parameters. For (int a, int b = 2), zero arguments give "takes 1 to
			// 2 arguments; 0 were given."
			int required = Array.FindAll(Method.GetParameters(), parameter => !parameter.HasDefaultValue).Length;

			if (arguments.Length < required || arguments.Length > Parameters.Count)
				throw new ArgumentException($"{Name} takes {(required == Parameters.Count ? $"{required}" : $"{required} to {Parameters.Count}")} arguments; {arguments.Length} were given.");

			var values = new object[Parameters.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = i < arguments.Length ? Parameters[i].ParseArgument(arguments[i]) : Parameters[i].DefaultValue;

			Execute(values);
		}

		/// <summary>
		/// Creates the console command of a static method marked with <see cref="Attributes.ConsoleCommandAttribute"/>.
		/// </summary>
		internal static ConsoleCommand FromMethod(MethodInfo method, Attributes.ConsoleCommandAttribute attribute)
		{
			var command = new ConsoleCommand { Source = method.DeclaringType, Name = attribute.Name ?? method.Name, Description = attribute.Description, Method = method };

			foreach (ParameterInfo parameterInfo in method.GetParameters())
			{
				var parameterAttribute = parameterInfo.GetCustomAttribute<Attributes.ConsoleCommandParameterAttribute>();
				var parameter = new ConsoleCommandParameter(parameterAttribute?.Name ?? parameterInfo.Name, parameterAttribute?.Description, parameterInfo.ParameterType);
				// A parameter without a default gets null here, the same as one whose default is
				// null.
				parameter.DefaultValue = parameterInfo.HasDefaultValue ? parameterInfo.DefaultValue : null;

				// An explicit completer type wins unless NoAutoCompletion is set; otherwise the
				// default completer for the parameter type is used, if one is found.
				if (parameterAttribute?.AutoCompleterType != null && !parameterAttribute.NoAutoCompletion)
					parameter.AutoCompleter = AutoCompleters.ConsoleCommandParameterAutoCompleter.CreateParameterAutoCompleterFromType(parameterAttribute.AutoCompleterType, parameterInfo.ParameterType);
				else if (parameterAttribute?.NoAutoCompletion != true && AutoCompleters.ConsoleCommandParameterAutoCompleter.FindDefaultAutoCompleterTypeForParameterType(parameterInfo.ParameterType) is Type defaultType)
					parameter.AutoCompleter = CreateConsoleCommandParameterAutoCompleterFromType(defaultType, parameterInfo.ParameterType);

				command.Parameters.Add(parameter);
			}

			return command;
		}

		/// <summary>
		/// Finds the auto-completer types that support a console command parameter type: each loaded class marked with
		/// <see cref="Attributes.ConsoleCommandParameterAutoCompleterAttribute"/> whose supported types hold that type or a base of it.
		/// </summary>
		/// <param name="parameterType">The console command parameter <see cref="Type"/>.</param>
		internal static Attributes.ConsoleCommandParameterAutoCompleterTypesAttribute FindConsoleCommandParameterAutoCompleterTypesAttributeFromConsoleCommandParameterType(Type parameterType)
		{
			var types = new List<(Type Type, int Distance)>();

			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] assemblyTypes;
				// An assembly whose types cannot all be loaded is skipped as a whole.
				try { assemblyTypes = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException) { continue; }

				foreach (Type type in assemblyTypes)
				{
					if (type.IsAbstract || !typeof(AutoCompleters.ConsoleCommandParameterAutoCompleter).IsAssignableFrom(type)) continue;

					var attribute = type.GetCustomAttribute<Attributes.ConsoleCommandParameterAutoCompleterAttribute>();
					// A supported type counts if the parameter type can be assigned to it, so base
					// types and interfaces match too.
					Type[] supporting = attribute?.SupportedTypes?.Where(supported => supported.IsAssignableFrom(parameterType)).ToArray() ?? Type.EmptyTypes;
					// A completer listing several matching types is ranked by the nearest one.
					if (supporting.Length > 0) types.Add((type, supporting.Min(supported => BaseTypeSteps(parameterType, supported))));
				}
			}

			// The completer whose supported type is nearest to the parameter's type comes first: a Ped's before an Entity's.
			return new Attributes.ConsoleCommandParameterAutoCompleterTypesAttribute(types.OrderBy(found => found.Distance).Select(found => found.Type).ToArray());
		}

		/// <summary>
		/// Counts the steps from a type up its base types to another, or <see cref="int.MaxValue"/> where the other is not among them, as an interface.
		/// </summary>
		private static int BaseTypeSteps(Type type, Type baseType)
		{
			int steps = 0;
			// Walks the BaseType chain. For C : B : A, the steps from C to A are 2.
			for (Type? current = type; current != null; current = current.BaseType, steps++)
				if (current == baseType) return steps;
			// Interfaces are never in the BaseType chain, so completers matched only through an
			// interface sort last. OrderBy is stable, so ties keep the order in which assemblies
			// were enumerated.
			return int.MaxValue;
		}

		internal static ArgumentNullException CreateArgumentNullException(string parameterName) => new ArgumentNullException(parameterName);

		internal static Exception CreateException(string message, Exception innerException) => new ArgumentException(message, innerException);

		internal static string ConvertConsoleCommandParameterAutoCompleterTypeArrayToString(Type[] types) => string.Join(", ", Array.ConvertAll(types, type => type.Name));

		internal static AutoCompleters.ConsoleCommandParameterAutoCompleter CreateConsoleCommandParameterAutoCompleterFromType(Type autoCompleterParameterType, Type parameterType)
		{
			// The completer type must have a constructor that takes the parameter's Type.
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
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the parameter.
        /// </summary>
        /// <value>The description.</value>
        public string? Description { get; set; }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type.</value>
        public ConsoleCommandParameterType Type { get; set; }

        /// <summary>
        /// Gets or sets the type of the custom.
        /// </summary>
        /// <value>The type of the custom.</value>
        public Type? CustomType { get; set; }

        /// <summary>
        /// Gets the <see cref="CustomType"/> keyword.
        /// </summary>
        /// <value>The custom type keyword.</value>
        public string? CustomTypeNameOrKeyword => Type switch { ConsoleCommandParameterType.Integer => "int", ConsoleCommandParameterType.Fractional => "float", ConsoleCommandParameterType.Custom => CustomType?.Name, _ => "string" };

        /// <summary>
        /// Gets or sets the auto completer.
        /// </summary>
        /// <value>The auto completer.</value>
        public AutoCompleters.ConsoleCommandParameterAutoCompleter? AutoCompleter { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public object? DefaultValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleCommandParameter"/> class.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="description">The description of the parameter.</param>
        /// <param name="type">The type of the parameter.</param>
        public ConsoleCommandParameter(string name, string? description, Type type)
        {
            Name = name;
            Description = description;
            ParameterType = type;
            // Only these exact types are Integer or Fractional; any other type, such as bool, char
            // or an enum, is Custom.
            Type = type == typeof(string) ? ConsoleCommandParameterType.String
                : Array.IndexOf(new[] { typeof(int), typeof(uint), typeof(short), typeof(ushort), typeof(long), typeof(ulong), typeof(byte), typeof(sbyte) }, type) >= 0 ? ConsoleCommandParameterType.Integer
                : type == typeof(float) || type == typeof(double) || type == typeof(decimal) ? ConsoleCommandParameterType.Fractional
                : ConsoleCommandParameterType.Custom;
            CustomType = Type == ConsoleCommandParameterType.Custom ? type : null;
        }

        /// <summary>
        /// Gets the type of the method's parameter that the argument is passed as.
        /// </summary>
        internal Type ParameterType { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleCommandParameter"/> class.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="description">The description of the parameter.</param>
        /// <param name="type">The type of the parameter.</param>
        public ConsoleCommandParameter(string name, string? description, ConsoleCommandParameterType type)
            : this(name, description, type == ConsoleCommandParameterType.Integer ? typeof(int) : type == ConsoleCommandParameterType.Fractional ? typeof(float) : typeof(string))
        {
            // Type is set again after the chained constructor. Passing Custom here leaves
            // ParameterType as string and CustomType null, so GetArgumentParser returns null for
            // it.
            Type = type;
        }

        /// <summary>
        /// Gets argument parser for this parameter.
        /// </summary>
        public ArgumentParsers.ConsoleCommandArgumentParser? GetArgumentParser()
        {
            // The integer and fractional parsers return long and double; ParseArgument converts
            // the result to the real parameter type.
            if (Type == ConsoleCommandParameterType.Integer) return new ArgumentParsers.ConsoleCommandArgumentParserInteger();
            if (Type == ConsoleCommandParameterType.Fractional) return new ArgumentParsers.ConsoleCommandArgumentParserFractional();
            // A String parameter ends here with no parser, and ParseArgument converts the raw
            // string.
            if (CustomType == null) return null;

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException) { continue; }

                // Unlike completers, a parser matches only when its attribute lists the exact
                // CustomType, not a base type. The first match in assembly order wins, and the
                // search runs again on every call.
                Type? parserType = Array.Find(types, type => !type.IsAbstract && typeof(ArgumentParsers.ConsoleCommandArgumentParser).IsAssignableFrom(type)
                    && Array.IndexOf(type.GetCustomAttribute<Attributes.ConsoleCommandArgumentParserAttribute>()?.SupportedTypes ?? System.Type.EmptyTypes, CustomType) >= 0);
                if (parserType != null) return (ArgumentParsers.ConsoleCommandArgumentParser)Activator.CreateInstance(parserType);
            }

            return null;
        }

        /// <summary>
        /// Parses the argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        public object ParseArgument(string argument)
        {
            try
            {
                object? parsed = GetArgumentParser()?.Parse(argument);
                // An enum with no parser, or a parser that returned null, is parsed by name,
                // ignoring case.
                if (parsed == null && ParameterType.IsEnum) parsed = Enum.Parse(ParameterType, argument, true);
                // A value already of the right type is returned as is; anything else goes through
                // Convert.ChangeType. "300" for a byte parses as a long and then throws
                // OverflowException here.
                return ParameterType.IsInstanceOfType(parsed) ? parsed! : Convert.ChangeType(parsed ?? argument, ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is InvalidCastException || exception is ArgumentException)
            {
                throw new FormatException($"\"{argument}\" is not a valid {CustomTypeNameOrKeyword} for {Name}: {exception.Message}", exception);
            }
        }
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
        public object Source { get; set; }

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the variable.
        /// </summary>
        /// <value>The description.</value>
        public string? Description { get; set; }

        /// <summary>
        /// Gets or sets the property that belongs to this console variable.
        /// </summary>
        /// <value>The property.</value>
        public PropertyInfo Property { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public object DefaultValue { get => _DefaultValue; set { _DefaultValue = value; HasDefaultValueBeenSet = true; } }

        private object _DefaultValue;

        /// <summary>
        /// Gets whether or not the default value of this variable has been set.
        /// </summary>
        /// <value><see langword="true" /> if the default value of the variable has been set, otherwise <see langword="false"/>.</value>
        public bool HasDefaultValueBeenSet { get; private set; }

        /// <summary>
        /// Gets or sets the auto completer.
        /// </summary>
        /// <value>The auto completer.</value>
        public ConsoleCommandParameterAutoCompleter? AutoCompleter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [initialize delayed].
        /// </summary>
        /// <value><c>true</c> if [initialize delayed]; otherwise, <c>false</c>.</value>
        public bool InitializeDelayed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is transient.
        /// </summary>
        /// <value><c>true</c> if this instance is transient; otherwise, <c>false</c>.</value>
        public bool IsTransient { get; set; }

        /// <summary>
        /// Executes the specified argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        public void Execute(object argument) => Property.SetValue(null, argument);

        /// <summary>
        /// Parses the and execute ths specified argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        public void ParseAndExecute(string argument) => Execute(new ConsoleCommandParameter(Name, Description, Property.PropertyType).ParseArgument(argument));

        /// <summary>
        /// Creates the console variable of a static property marked with <see cref="ConsoleVariableAttribute"/>.
        /// </summary>
        internal static ConsoleVariable FromProperty(PropertyInfo property, ConsoleVariableAttribute attribute)
        {
            var variable = new ConsoleVariable
            {
                Source = property.DeclaringType, Name = attribute.Name ?? property.Name, Description = attribute.Description, Property = property,
                InitializeDelayed = attribute.InitializedDelayed, IsHidden = attribute.Hidden, IsTransient = attribute.Transient,
            };

            // The getter runs now, when the variable is created. A delayed or write-only property
            // leaves HasDefaultValueBeenSet false.
            if (property.GetMethod != null && !attribute.InitializedDelayed) variable.DefaultValue = property.GetValue(null);
            // Variables always take the default completer for their type; there is no per-variable
            // override.
            if (ConsoleCommandParameterAutoCompleter.FindDefaultAutoCompleterTypeForParameterType(property.PropertyType) is Type autoCompleterType)
                variable.AutoCompleter = ConsoleCommand.CreateConsoleCommandParameterAutoCompleterFromType(autoCompleterType, property.PropertyType);

            return variable;
        }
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
        public sealed override object Parse(string argument) => long.Parse(argument, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
    }
    
    public sealed class ConsoleCommandArgumentParserFractional : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) => double.Parse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
    }
    
	[Attributes.ConsoleCommandArgumentParser(new[] { typeof(Ped) })]    
    public sealed class ConsoleCommandArgumentParserPed : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) => Game.EntityPoolProvider.Get(uint.Parse(argument)) as Ped ?? throw new ArgumentException($"No ped has the id {argument}.");
    }
    
	[Attributes.ConsoleCommandArgumentParser(new[] { typeof(Entity) })]
    public sealed class ConsoleCommandArgumentParserEntity : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) => Game.EntityPoolProvider.Get(uint.Parse(argument)) as Entity ?? throw new ArgumentException($"No entity has the id {argument}.");
    }

	[Attributes.ConsoleCommandArgumentParser(new[] { typeof(Model) })]
    public sealed class ConsoleCommandArgumentParserModel : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument: a model's name or hash.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) => (uint.TryParse(argument, out uint hash) ? new Model(hash) : new Model(argument)) is Model model && model.IsValid ? model : throw new ArgumentException($"The game has no model {argument}.");
    }

	[Attributes.ConsoleCommandArgumentParser(new[] { typeof(Vehicle) })]
    public sealed class ConsoleCommandArgumentParserVehicle : ConsoleCommandArgumentParser
    {
        /// <summary>
        /// Parses the specified argument.
        /// </summary>
        /// <param name="argument"></param>
        public sealed override object Parse(string argument) => Game.EntityPoolProvider.Get(uint.Parse(argument)) as Vehicle ?? throw new ArgumentException($"No vehicle has the id {argument}.");
    }
}
