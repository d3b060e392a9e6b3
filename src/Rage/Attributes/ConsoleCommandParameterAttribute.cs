/*
 * Declares a parameter-level attribute with the same name checks as the method attribute, plus a
 * description, an autocompleter type and a flag that turns autocompletion off. Only the name
 * setter validates its input. The other setters store whatever they are given, including null for
 * the type.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Rage.Attributes {
    [Serializable]
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false, AllowMultiple = false)]
    public class ConsoleCommandParameterAttribute : Attribute {
        private string name;
        private string description;
        private Type autoCompleterType;
        private bool noAutoCompletion;

        public ConsoleCommandParameterAttribute(string description) => this.description = description;

        public ConsoleCommandParameterAttribute() {}

        public string Name {
            get => this.name;
            set {
                if(value == null)
                    throw new ArgumentNullException(nameof(value));

                if(string.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("The name cannot be empty or consist of whitespace.", nameof(value));

                if(!value.StartsWith("_") && !value.EndsWith("_")) {
                    // Only the first character is tested for a digit here, so "2go" throws while
                    // "go2" passes on to the pattern check.
                    if(char.IsDigit(value[0]))
                        throw new ArgumentException("The name cannot start with a number.");

                    // The anchored pattern covers the whole string, so a single character such as
                    // a hyphen makes "a-b" throw.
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

        public Type AutoCompleterType {
            get => this.autoCompleterType;
            set => this.autoCompleterType = value;
        }

        public bool NoAutoCompletion {
            // With MarshalAs U1, the flag is marshalled as a single byte when it crosses to
            // unmanaged code.
            [return: MarshalAs(UnmanagedType.U1)]
            get => this.noAutoCompletion;
            [param: MarshalAs(UnmanagedType.U1)]
            set => this.noAutoCompletion = value;
        }
    }
}
