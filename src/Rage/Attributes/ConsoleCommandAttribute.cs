/*
 * Declares a method-level attribute that carries an optional name and description. The name is
 * checked as it is assigned, so an invalid name throws from the property setter instead of being
 * stored. Both constructors leave the name null until it is set.
 */
using System;
using System.Text.RegularExpressions;

namespace Rage.Attributes {
    [Serializable]
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public class ConsoleCommandAttribute : Attribute {
        private string name;
        private string description;

        public ConsoleCommandAttribute(string description) => this.description = description;

        public ConsoleCommandAttribute() {}

        public string Name {
            get => this.name;
            set {
                if(value == null)
                    throw new ArgumentNullException(nameof(value));

                if(string.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("The name cannot be empty or consist of whitespace.", nameof(value));

                // The underscore rule is checked first, so "_x" and "x_" both reach the final else
                // and throw. A rejected value leaves any earlier name unchanged.
                if(!value.StartsWith("_") && !value.EndsWith("_")) {
                    if(char.IsDigit(value[0]))
                        throw new ArgumentException("The name cannot start with a number.");

                    if(!Regex.IsMatch(value, @"^[a-zA-Z0-9_]*?$"))
                        throw new ArgumentException("The name can only consist of alphanumerics and underscores.");

                    this.name = value;
                }
                else
                    throw new ArgumentException("The name cannot start or end with an underscore.");
            }
        }

        public string Description {
            get => this.description;
            set => this.description = value;
        }
    }
}
