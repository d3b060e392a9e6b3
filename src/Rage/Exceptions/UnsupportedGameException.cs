using System;
using System.Runtime.Serialization;

namespace Rage.Exceptions
{
    /// <summary>
    /// Represents an exception that is thrown on an operation that performs under an unsupported Grand Theft Auto V game version.
    /// </summary>
    [Serializable]
    public sealed class UnsupportedGameException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedGameException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected UnsupportedGameException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedGameException"/> class using the specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the exception. The caller of this constructor is required to ensure that this string has been localized for the current system culture.</param>
        /// <param name="inner">The exception that is the cause of the current exception. If the <paramref name="inner"/> is not a null reference (<c>null</c> in C#), the current exception is raised in a catch block that handles the inner exception.</param>
        public UnsupportedGameException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedGameException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public UnsupportedGameException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedGameException"/> class.
        /// </summary>
        public UnsupportedGameException() : base("An unsupported game method has been invoked")
        {
        }
    }
}
