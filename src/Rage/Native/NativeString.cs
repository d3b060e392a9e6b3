using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rage.Native
{
    /// <summary>
    /// Represents a string class that uses native memory pointer.
    /// </summary>
    unsafe public sealed class NativeString : IDisposable
    {
        private sbyte* _pointer;

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeString"/> class using the specified <see cref="string"/> value.
        /// </summary>
        /// <param name="value">The <see cref="string"/> value to assign to the instance of <see cref="NativeString"/>.</param>
        public NativeString(string value)
        {
            // The buffer holds one byte per char plus a terminator, and ASCII encoding turns
            // non-ASCII chars into '?'. For example, "abc" becomes the bytes 61 62 63 00. A null
            // value throws at Length.
            int valueLength = value.Length;
            _pointer = (sbyte*)Marshal.AllocHGlobal(valueLength + 1);

            var bytes = Encoding.ASCII.GetBytes(value);

            for (int i = 0; i < valueLength; i++)
                _pointer[i] = (sbyte)bytes[i];

            // The terminator lets native code find the end of the string. An embedded '\0' ends
            // the string early for native readers.
            _pointer[valueLength] = 0;
        }

        /// <summary>
        /// Gets the <see cref="sbyte"/> with 0 offset index of the pointer.
        /// </summary>
        public sbyte* Value => _pointer;

        /// <summary>
        /// Returns the <see cref="string"/> as <see cref="NativeString"/> object.
        /// </summary>
        /// <param name="value">The <see cref="string"/> object to cast.</param>
        public static implicit operator NativeString(string value) => new(value);

        /// <summary>
        /// Disposes the native string and frees the allocated string english memory address.
        /// </summary>
        /// <param name="disposing">
        /// Determines whether the method was called implicitly or explicitly where <c>true</c> is implicitly,
        /// <c>false</c> is explicitly respectively.
        /// </param>
        protected void Dispose(bool disposing)
        {
            // Nulling the pointer makes a second Dispose harmless, because FreeHGlobal ignores
            // IntPtr.Zero. Value is null afterwards.
            Marshal.FreeHGlobal((IntPtr)_pointer);
            _pointer = null;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
