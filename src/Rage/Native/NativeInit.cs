/*
 * Runs a native by hash: CallNative finds the handler that ModuleRegister stored in Natives, gives
 * it the argument slots in a NativeContext, then ConvertResult turns the context's result slots
 * into the asked type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using GTA5;

namespace Rage.Native
{
    /// <summary>
    /// Calls the game's natives by hash: the arguments go as 64-bit slots, the result comes back as the asked type.
    /// </summary>
    internal static unsafe class NativeInit
    {
        /// <summary>
        /// The game's natives by hash, as <see cref="ModuleRegister"/> found them.
        /// </summary>
        internal static readonly Dictionary<ulong, NativeHandler> Natives = new Dictionary<ulong, NativeHandler>();

        internal static object CallNativeHash(ulong nativeHash, Type returnType, ulong* arguments, uint argumentCount) => CallNative(nativeHash, returnType, arguments, argumentCount);

        internal static ReturnType CallNativeHash<ReturnType>(ulong nativeHash, ulong* arguments, uint argumentCount) where ReturnType : unmanaged
        {
            // The unboxing cast needs ConvertResult to return exactly ReturnType; a type that
            // ConvertResult doesn't list, such as short, throws ArgumentException.
            return (ReturnType)CallNative(nativeHash, typeof(ReturnType), arguments, argumentCount);
        }

        internal static object CallNative(ulong nativeHash, Type returnType, ulong* arguments, uint argumentCount)
        {
            // The hash of the native's name finds it, and so does the hash of that name without
            // underscores; any other hash throws before a handler runs.
            if (!Natives.TryGetValue(nativeHash, out NativeHandler handler))
                throw new InvalidOperationException($"The native 0x{nativeHash:X} is not in the game's native table.");

            var context = new NativeContext(arguments, (int)argumentCount);
            // Result slots that the handler leaves unset stay 0, so a native that sets none reads
            // as 0, false or null.
            handler(context);
            return ConvertResult(returnType, context.Result);
        }

        private static object ConvertResult(Type returnType, ulong[] result)
        {
            ulong value = result[0];
            uint low = (uint)value;

            if (returnType == null || returnType == typeof(void)) return null;
            // Only the low byte counts: 0x100 reads as false.
            if (returnType == typeof(bool)) return (value & 0xFF) != 0;
            if (returnType == typeof(int)) return (int)low;
            if (returnType == typeof(uint)) return low;
            if (returnType == typeof(long)) return (long)value;
            if (returnType == typeof(ulong)) return value;
            // Reinterprets the low 32 bits: 0x3F800000 gives 1.0f.
            if (returnType == typeof(float)) return *(float*)&low;
            if (returnType == typeof(IntPtr)) return (IntPtr)(long)value;
            // The string is copied at once, because the next string result frees the buffer that
            // this one points to.
            if (returnType == typeof(string)) return Marshal.PtrToStringAnsi((IntPtr)(long)value);
            if (returnType == typeof(PoolHandle)) return new PoolHandle(low);
            if (returnType == typeof(Model)) return new Model(low);
            if (returnType.IsEnum) return Enum.ToObject(returnType, value);

            if (returnType == typeof(Vector3))
            {
                // The vector's Y and Z come from the second and third slots, read as float bits
                // like X.
                uint y = (uint)result[1], z = (uint)result[2];
                return new Vector3(*(float*)&low, *(float*)&y, *(float*)&z);
            }

            if (typeof(IHandleable).IsAssignableFrom(returnType))
            {
                var handleable = Game.EntityPoolProvider.Get(low);
                // A handleable of another type than the one asked for gives null.
                return returnType.IsInstanceOfType(handleable) ? handleable : null;
            }

            throw new ArgumentException($"Unsupported native return type {returnType}.", nameof(returnType));
        }
    }
}
