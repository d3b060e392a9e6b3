using System;
using System.Reflection;

using Rage.Native;

namespace Rage.Euphoria
{
    /// <summary>
    /// Represents a generic Euphoria message.
    /// </summary>
    [Serializable]
    unsafe public class EuphoriaMessage
    {
        private string _Name;

        /// <summary>
        /// Initializes a new instance of the <see cref="EuphoriaMessage"/> class with the supplied name, and optionally, sends it right away.
        /// </summary>
        /// <param name="name">The name of the Euphoria message file.</param>
        /// <param name="startNow">Determines whether the message should be immediately sent after initialization.</param>
        unsafe public EuphoriaMessage(string name, bool startNow)
        {
            _Name = name;

            // A new message starts from its parameters' defaults.
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                // Only writable public properties that carry a default are set. Convert.ChangeType
                // with the invariant culture turns the attribute value into the property type, for
                // example the boxed 11.0f into float or 0 into int. This runs in the base
                // constructor, so it overwrites derived field and property initializers. A derived
                // constructor body still runs afterwards and wins.
                if (property.CanWrite && property.GetCustomAttribute<Attributes.EuphoriaParameterAttribute>()?.DefaultValue is { } defaultValue)
                    property.SetValue(this, Convert.ChangeType(defaultValue, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
            }

            // The override message is started here before any argument is added; SendTo adds the
            // arguments later.
            if (startNow) NativeFunction.Natives.StartNewOverrideMessage();
        }

        /// <summary>
        /// Gets or sets the message name.
        /// </summary>
        /// <value>The name of the Euphoria message.</value>
        public string Name
        {
            get => _Name;
            set => _Name = value;
        }

        /// <summary>
        /// Starts a new instance of this Euphoria message.
        /// </summary>
        unsafe public void Reset()
        {
            NativeFunction.Natives.StartNewOverrideMessage();
        }

        /// <summary>
        /// Sets the argument for the specified Euphoria message.
        /// </summary>
        /// <param name="name">The name of the message.</param>
        /// <param name="value">The message value.</param>
        unsafe public void SetArgument(string name, object value)
        {
            // The value goes through NativeArgument.FromObject, so only the types it supports are
            // accepted; any other type throws ArgumentException.
            NativeFunction.CallByName("ADD_OVERRIDE_MESSAGE_ARGUMENT", typeof(void), name, NativeArgument.FromObject(value));
        }

        /// <summary>
        /// Pushes the argument for the specified Euphoria message.
        /// </summary>
        /// <param name="name">The name of the message.</param>
        /// <param name="value">The message value.</param>
        unsafe public void PushArgument(string name, object value)
        {
            // This makes the same native call as SetArgument.
            NativeFunction.CallByName("ADD_OVERRIDE_MESSAGE_ARGUMENT", typeof(void), name, NativeArgument.FromObject(value));
        }

        /// <summary>
        /// Sends the specific Euphoria message to the targeted <see cref="Ped"/>.
        /// </summary>
        /// <param name="ped">The targeted <see cref="Ped"/>.</param>
        unsafe public void SendTo(Ped ped)
        {
            // Every public property carrying the attribute is pushed with its current value,
            // whether or not it has a setter. Reflection gives no guaranteed property order.
            foreach (var property in GetType().GetProperties())
            {
                if (property.GetCustomAttribute<Attributes.EuphoriaParameterAttribute>() is { } parameter)
                    SetArgument(parameter.Name, property.GetValue(this));
            }

            // All arguments must be added before this call, which sends the message under Name.
            NativeFunction.Natives.SendOverrideMessageToPed(ped, Name);
        }
    }
}
