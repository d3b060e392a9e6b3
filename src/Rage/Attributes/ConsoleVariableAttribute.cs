/*
 * Declares a property-level attribute that holds a validated name, a description and three flags.
 * The public constructors set at most the description. The internal one sets only the
 * delayed-initialization flag, which the InitializedDelayed property reads and writes. The name
 * setter checks in this order: null, blank, leading or trailing underscore, leading digit, then
 * the character pattern. Each failure throws an ArgumentNullException or ArgumentException.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Rage.Attributes {
    [Serializable]
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class ConsoleVariableAttribute : Attribute {
        private string name;
        private string description;
        private bool initializeDelayed;
        private bool hidden;
        private bool transient;

        public ConsoleVariableAttribute(string description) => this.description = description;

        public ConsoleVariableAttribute() { }
        /// <summary>
        /// Being internal, this constructor can only be called from the same assembly to create the
        /// attribute with the flag preset. The description stays null.
        /// </summary>
        internal ConsoleVariableAttribute([MarshalAs(UnmanagedType.U1)] bool initializeDelayed) => this.initializeDelayed = initializeDelayed;

        public string Name {
            get => this.name;
            set {
                if(value == null)
                    throw new ArgumentNullException(nameof(value));

                if(string.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("The name cannot be empty or consist of whitespace.", nameof(value));

                if(!value.StartsWith("_") && !value.EndsWith("_")) {
                    if(char.IsDigit(value[0]))
                        throw new ArgumentException("The name cannot start with a number.");

                    // The pattern accepts only ASCII letters, digits and underscores across the
                    // whole string, so "my_var" passes while "my-var" or "vär" throws.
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

        public bool InitializedDelayed {
            [return: MarshalAs(UnmanagedType.U1)]
            get => this.initializeDelayed;
            [param: MarshalAs(UnmanagedType.U1)]
            set => this.initializeDelayed = value;
        }

        public bool Hidden {
            [return: MarshalAs(UnmanagedType.U1)]
            get => this.hidden;
            [param: MarshalAs(UnmanagedType.U1)]
            set => this.hidden = value;
        }

        public bool Transient {
            [return: MarshalAs(UnmanagedType.U1)]
            get => this.transient;
            [param: MarshalAs(UnmanagedType.U1)]
            set => this.transient = value;
        }
    }
};
