using System;
using System.Runtime.InteropServices;

using Rage.Native;

namespace Rage.Native
{
    /// <summary>
    /// Represents a stable native pointer class that does not require constantly fixed value for <see langword="unsafe"/> context.
    /// </summary>
    public unsafe class NativePointer : IDisposable
    {
        private void* _pointer;

        /// <summary>
        /// Allocates a native pointer with the specified data size.
        /// </summary>
        /// <param name="dataSize">The data size to be allocated.</param>
        public NativePointer(int dataSize)
        {
            // AllocHGlobal memory is not zeroed, so GetValue before any SetValue returns whatever
            // bytes were already there. The size of any type read or written must not exceed
            // dataSize.
            _pointer = (void*)Marshal.AllocHGlobal(dataSize);
        }

        /// <summary>
        /// Gets a native pointer with <c>sizeof(long)</c> data size of unspecified <see langword="unsafe"/> type.
        /// </summary>
        public NativePointer() : this(sizeof(long))
        {
        }

        /// <summary>
        /// NativeArgument passes this raw address, so the pointer must not be disposed until the
        /// native call returns.
        /// </summary>
        internal IntPtr Address => (IntPtr)_pointer;

        /// <summary>
        /// <para>
        /// Gets the value stored in the memory allocated by the current <see cref="NativePointer"/>.
        /// </para>
        /// <para>
        /// The type of it can be aware by setting the value manually.
        /// </para>
        /// </summary>
        /// <typeparam name="ReturnType">The <see cref="Type"/> representing the return value of native function.</typeparam>
        /// <returns><typeparamref name="ReturnType"/> stored in the memory allocated by the current <see cref="NativePointer"/>.</returns>
        public ReturnType GetValue<ReturnType>() where ReturnType : unmanaged => *((ReturnType*)_pointer);

        /// <summary>
        /// Sets the <typeparamref name="ReturnType"/> value that is pointed by the current <see cref="NativePointer"/>.
        /// </summary>
        /// <remarks>
        /// <paramref name="value"/> is formatted to a byte array when set unless it is formatted by implicit cast operator to handle specific native arguments.
        /// </remarks>
        /// <typeparam name="ReturnType">The <see cref="Type"/> representing the return value of native function.</typeparam>
        /// <param name="value">The value to be set to <typeparamref name="ReturnType"/>.</param>
        public void SetValue<ReturnType>(ReturnType value) where ReturnType : unmanaged => *(ReturnType*)_pointer = value;

        /// <summary>
        /// Disposes the native pointer and frees the allocated memory.
        /// </summary>
        /// <param name="disposing">
        /// Determines whether the method was called implicitly or explicitly where <c>true</c> is implicitly,
        /// <c>false</c> is explicitly respectively.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // FreeHGlobal ignores IntPtr.Zero, so nulling the pointer makes a second Dispose
            // harmless. GetValue or SetValue after Dispose dereferences null.
            Marshal.FreeHGlobal((IntPtr)_pointer);
            _pointer = null;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // In this class, the allocation is released only through Dispose.
            Dispose(true);
        }
    }
}
