using System;

namespace Rage.Native
{
    /// <summary>
    /// Provides the base nucleus link for calling native functions exposed by the RPH.
    /// </summary>
    [Serializable]
    public static unsafe class NativeFunction
    {
        static NativeFunction()
        {
            // Exceptions from module registration are logged and swallowed. If one escaped this
            // static constructor, every later use of NativeFunction would fail with
            // TypeInitializationException.
            try
            {
                new ModuleRegister();
            }
            catch (Exception ex)
            {
                Game.LogAndNotifyHandled(ex);
            }
        }

        /// <summary>
        /// Gets a new instance of the <see cref="DynamicNativeFunction"/> class, typically used for calling native functions by implicit method names.
        /// </summary>
        public static dynamic Natives => new DynamicNativeFunction();

        /// <summary>
        /// Calls a native function by its name.
        /// </summary>
        /// <param name="nativeName">The name of the native function.</param>
        /// <param name="returnType">The return type of the call.</param>
        /// <param name="arguments">The <see cref="NativeArgument"/> values passed to the native function.</param>
        /// <returns>The return value of the native function call.</returns>
        public static object CallByName(string nativeName, Type returnType, params NativeArgument[] arguments)
        {
            // This is the Jenkins one-at-a-time (joaat) hash over the lowercased name, so names
            // differing only in case reach the same native. Only the low byte of each char is
            // used, arithmetic wraps in uint, and the upper 32 bits of the result are always zero.
            static ulong ComputeJoaat(string value)
            {
                uint hash = 0;

                for (int i = 0; i < value.Length; ++i)
                {
                    char ch = char.ToLower(value[i]);

                    hash += (byte)ch;
                    hash += hash << 10;
                    hash ^= hash >> 6;
                }

                hash += hash << 3;
                hash ^= hash >> 11;
                hash += hash << 15;

                return hash;
            }

            ulong nativeHash = ComputeJoaat(nativeName);

            return CallByHash(nativeHash, returnType, arguments);
        }

        /// <summary>
        /// Calls a native function by its name.
        /// </summary>
        /// <typeparam name="ReturnType">The <see cref="Type"/> representing the return value of native function.</typeparam>
        /// <param name="nativeName">The name of the native function.</param>
        /// <param name="arguments">The <see cref="NativeArgument"/> values passed to the native function.</param>
        /// <returns>The value of native function call result casted to <typeparamref name="ReturnType"/>.</returns>
        public static ReturnType CallByName<ReturnType>(string nativeName, params NativeArgument[] arguments) where ReturnType : unmanaged
        {
            // This must stay identical to the hash in the non-generic overload, so that a name
            // resolves to the same native through either overload.
            static ulong ComputeJoaat(string value)
            {
                uint hash = 0;

                for (int i = 0; i < value.Length; ++i)
                {
                    char ch = char.ToLower(value[i]);

                    hash += (byte)ch;
                    hash += hash << 10;
                    hash ^= hash >> 6;
                }

                hash += hash << 3;
                hash ^= hash >> 11;
                hash += hash << 15;

                return hash;
            }

            ulong nativeHash = ComputeJoaat(nativeName);

            return CallByHash<ReturnType>(nativeHash, arguments);
        }

        /// <summary>
        /// Calls a native function by its hash.
        /// </summary>
        /// <param name="nativeHash">The identifier for the native function.</param>
        /// <param name="returnType">The type of the value a native function returns.</param>
        /// <param name="arguments">The list of <see cref="NativeArgument"/> a native function requires.</param>
        /// <returns>The return value of the native function call.</returns>
        unsafe public static object CallByHash(ulong nativeHash, Type returnType, params NativeArgument[] arguments)
        {
            // A null array counts as zero arguments, and a stackalloc of zero elements is valid.
            uint argumentCount = (uint)(arguments?.Length ?? 0);
            ulong* pValue = stackalloc ulong[(int)argumentCount];

            // Only Value crosses to the native side; ParameterType and IsPointer are not passed.
            for (int i = 0; i < argumentCount; ++i)
                pValue[i] = unchecked((ulong)arguments[i].Value);

            try
            {
                return NativeInit.CallNativeHash(nativeHash, returnType, pValue, argumentCount);
            }
            finally
            {
                // This runs even when the call throws. Every argument is reset, so an argument
                // instance is single-use: passed again, it sends 0. Memory behind pointer or
                // string arguments is not released here.
                for (int i = 0; i < argumentCount; ++i)
                {
                    var arg = arguments[i];
                    arg.CleanUp();
                }
            }
        }

        /// <summary>
        /// Calls a native function by its hash.
        /// </summary>
        /// <typeparam name="ReturnType">The <see cref="Type"/> representing the return value of native function.</typeparam>
        /// <param name="nativeHash">The identifier for the native function.</param>
        /// <param name="arguments">The list of <see cref="NativeArgument"/> a native function requires.</param>
        /// <returns>The value of native function call result casted to <typeparamref name="ReturnType"/>.</returns>
        unsafe public static ReturnType CallByHash<ReturnType>(ulong nativeHash, params NativeArgument[] arguments) where ReturnType : unmanaged
        {
            uint argumentCount = (uint)(arguments?.Length ?? 0);
            ulong* pValue = stackalloc ulong[(int)argumentCount];

            for (int i = 0; i < argumentCount; ++i)
                pValue[i] = unchecked((ulong)arguments[i].Value);

            try
            {
                return NativeInit.CallNativeHash<ReturnType>(nativeHash, pValue, argumentCount);
            }
            finally
            {
                // As in the non-generic overload, every argument is reset, even when the call
                // throws.
                for (int i = 0; i < argumentCount; ++i)
                {
                    var arg = arguments[i];
                    arg.CleanUp();
                }
            }
        }

        /// <summary>
        /// Calls a native function by its hash.
        /// </summary>
        /// <param name="nativeHash">The identifier for the native function.</param>
        /// <param name="returnType">The type of the value a native function returns.</param>
        /// <param name="arguments">The list of <see cref="NativeArgument"/> a native function requires.</param>
        /// <returns>The return value of the native function call.</returns>
        unsafe public static object Call(ulong nativeHash, Type returnType, params NativeArgument[] arguments)
        {
            // Unlike CallByHash, this does not reset the arguments afterwards, so instances can be
            // reused. It also goes through CallNative rather than CallNativeHash.
            uint argumentCount = (uint)(arguments?.Length ?? 0);
            ulong* pValue = stackalloc ulong[(int)argumentCount];

            for (int i = 0; i < argumentCount; ++i)
                pValue[i] = unchecked((ulong)arguments[i].Value);

            return NativeInit.CallNative(nativeHash, returnType, pValue, argumentCount);
        }
    }
}
