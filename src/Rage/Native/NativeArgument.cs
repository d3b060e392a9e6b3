using System;

namespace Rage.Native
{
    /// <summary>
    /// Represents a native function argument.
    /// </summary>
    [Serializable]
    public sealed unsafe class NativeArgument : IDisposable
    {
        private Type _ParameterType;
        /// <summary>
        /// Each argument is one 64-bit slot. Signed values are sign-extended and unsigned ones
        /// zero-extended: int -1 is stored with all 64 bits set, while uint 4294967295 keeps only
        /// the low 32 bits set. A float keeps its IEEE 754 bit pattern in the low 32 bits, so 1.0f
        /// is stored as 0x3F800000. Pointers and handles are stored as their numeric value.
        /// </summary>
        private long _Value;
        /// <summary>
        /// True when Value is an address the native side reads or writes through; false when Value
        /// is the data itself.
        /// </summary>
        private bool _IsPointer;

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address.
        /// </summary>
        /// <param name="value">The memory address of the <see cref="Value"/> stored in the <see cref="NativeArgument"/>.</param>
        unsafe public NativeArgument(Vector3* value) : this(typeof(Vector3), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Player"/> object.
        /// </summary>
        /// <param name="value">The <see cref="Player"/> object stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(Player value) : this(typeof(Player), value.Handle, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Model"/> object.
        /// </summary>
        /// <param name="value">The <see cref="Model"/> object stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(Model value) : this(typeof(Model), value.Hash, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="IHandleable"/> object.
        /// </summary>
        /// <param name="value">The <see cref="IHandleable"/> object stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(IHandleable value) : this(typeof(IHandleable), value.Handle, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="NativeString"/> object.
        /// </summary>
        /// <param name="value">The <see cref="NativeString"/> object stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(NativeString value) : this(typeof(sbyte), (long)value.Value, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the memory allocated by a <see cref="NativePointer"/>.
        /// </summary>
        /// <param name="pointer">The <see cref="NativePointer"/> whose memory address is stored in the <see cref="NativeArgument"/>.</param>
        unsafe public NativeArgument(NativePointer pointer) : this(typeof(IntPtr), (long)pointer.Address, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified memory address.
        /// </summary>
        /// <param name="address">The memory address of the <see cref="Value"/> stored in the <see cref="NativeArgument"/>.</param>
        unsafe public NativeArgument(IntPtr address) : this(typeof(void), (long)address, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a <see cref="sbyte"/> string.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the <see cref="sbyte"/> string.</param>
        unsafe public NativeArgument(sbyte* value) : this(typeof(sbyte), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a <see cref="bool"/> value.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the <see cref="bool"/> value.</param>
        unsafe public NativeArgument(bool* value) : this(typeof(bool), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a <see cref="float"/> value.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the <see cref="float"/> value.</param>
        unsafe public NativeArgument(float* value) : this(typeof(float), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a <see cref="ulong"/> value.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the <see cref="ulong"/> value.</param>
        unsafe public NativeArgument(ulong* value) : this(typeof(ulong), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a <see cref="long"/> value.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the <see cref="long"/> value.</param>
        unsafe public NativeArgument(long* value) : this(typeof(long), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a <see cref="uint"/> value.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the <see cref="uint"/> value.</param>
        unsafe public NativeArgument(uint* value) : this(typeof(uint), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a <see cref="int"/> value.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the <see cref="int"/> value.</param>
        unsafe public NativeArgument(int* value) : this(typeof(int), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/> address of a value of unspecified type.
        /// </summary>
        /// <param name="value">The memory address of <see cref="Value"/> representing the memory address of the value.</param>
        unsafe public NativeArgument(void* value) : this(typeof(byte), (long)value, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The value stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(byte value) : this(typeof(byte), value, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The value stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(bool value) : this(typeof(bool), value ? 1L : 0L, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The value stored in the <see cref="NativeArgument"/>.</param>
        unsafe public NativeArgument(float value) : this(typeof(float), (long)*(uint*)&value, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The value stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(ulong value) : this(typeof(ulong), unchecked((long)value), false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The value stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(long value) : this(typeof(long), value, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The value stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(uint value) : this(typeof(uint), value, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeArgument"/> class using the specified <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The value stored in the <see cref="NativeArgument"/>.</param>
        public NativeArgument(int value) : this(typeof(int), value, false)
        {
        }

        /// <summary>
        /// Gets or sets the type of the <see cref="NativeArgument"/>.
        /// </summary>
        public Type ParameterType
        {
            get => _ParameterType;
            // Setting null throws, yet CleanUp writes null directly. After CleanUp, or after the
            // argument passes through CallByHash, the getter returns null.
            set => _ParameterType = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="NativeArgument"/>.
        /// </summary>
        /// <remarks>
        /// Setting <see cref="Value"/> without setting <see cref="ParameterType"/> and/or <see cref="IsPointer"/> causes undesired results.
        /// </remarks>
        public long Value
        {
            get => _Value;
            // Setting Value alone leaves ParameterType and IsPointer describing the old content.
            set => _Value = value;
        }

        /// <summary>
        /// Gets or sets whether the <see cref="Value"/> of the <see cref="NativeArgument"/> is a pointer value, requires <see cref="ParameterType"/> to be set in order to function as expected.
        /// </summary>
        public bool IsPointer
        {
            get => _IsPointer;
            set => _IsPointer = value;
        }

        /// <summary>
        /// Gets whether the <see cref="Value"/> of the <see cref="NativeArgument"/> is a pointer of <see cref="sbyte"/>, which is formatted to a <see cref="string"/> in the runtime and will be functional when working with unmanaged function.
        /// </summary>
        public bool IsString => !IsPointer && ParameterType == typeof(sbyte);

        /// <summary>
        /// Cleans up the data of the <see cref="NativeArgument"/>.
        /// </summary>
        public void CleanUp()
        {
            // This resets fields only. Memory that a pointer or string argument refers to belongs
            // to its NativePointer or NativeString and is not freed here.
            _ParameterType = null;
            _Value = 0L;
            _IsPointer = false;
        }

        /// <summary>
        /// Every public constructor funnels here. The NativeString constructor passes type sbyte
        /// with isPointer false, which is the combination IsString reports. The sbyte* constructor
        /// passes true, so IsString is false for it.
        /// </summary>
        private NativeArgument(Type type, long value, bool isPointer)
        {
            _ParameterType = type;
            _Value = value;
            _IsPointer = isPointer;
        }

        internal static NativeArgument FromObject(object value)
        {
            // The switch takes the first matching case. Player and Model must stay above
            // IHandleable so they keep their own encoding should either also implement it.
            switch (value)
            {
                // null becomes a void-typed pointer argument with Value 0.
                case null:
                    return new NativeArgument(IntPtr.Zero);
                // The same instance is returned, not a copy, so CallByHash's cleanup resets the
                // caller's own object.
                case NativeArgument argument:
                    return argument;
                case Player player:
                    return new NativeArgument(player);
                case Model model:
                    return new NativeArgument(model);
                case IHandleable handleable:
                    return new NativeArgument(handleable);
                case NativeString nativeString:
                    return new NativeArgument(nativeString);
                case NativePointer nativePointer:
                    return new NativeArgument(nativePointer);
                // Each string gets a new NativeString, ASCII-encoded and null-terminated, and its
                // address becomes Value.
                case string text:
                    return new NativeArgument((NativeString)text);
                // true is stored as 1 and false as 0.
                case bool boolean:
                    return new NativeArgument(boolean);
                case byte byteValue:
                    return new NativeArgument(byteValue);
                // An int is sign-extended, so -1 becomes a slot with all 64 bits set.
                case int intValue:
                    return new NativeArgument(intValue);
                // A uint is zero-extended, so 0xFFFFFFFF stays 4294967295 with the upper 32 bits
                // zero.
                case uint uintValue:
                    return new NativeArgument(uintValue);
                case long longValue:
                    return new NativeArgument(longValue);
                // The value is reinterpreted without an overflow check: ulong.MaxValue is stored
                // as long -1 with the same bits.
                case ulong ulongValue:
                    return new NativeArgument(ulongValue);
                // A float is stored as its bit pattern, not its numeric value: 1.0f becomes
                // 0x3F800000, not 1.
                case float floatValue:
                    return new NativeArgument(floatValue);
                // A double is narrowed to float first and loses precision. Values beyond the float
                // range become infinity.
                case double doubleValue:
                    return new NativeArgument((float)doubleValue);
                // An IntPtr is passed as a pointer typed void.
                case IntPtr address:
                    return new NativeArgument(address);
                // Any other type throws, including short, sbyte, char, Vector3 values and boxed
                // enums; a boxed enum value does not match the int case.
                default:
                    throw new ArgumentException($"Unsupported native argument type {value.GetType()}.", nameof(value));
            }
        }

        /// <summary>
        /// Defines an implicit cast from <see cref="Vector3"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="Vector3"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(Vector3* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="Player"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="Player"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(Player value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="Model"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="Model"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(Model value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="NativeString"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="NativeString"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(NativeString value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="string"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="string"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(string value) => new((NativeString)value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="NativePointer"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="pointer">The <see cref="NativePointer"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(NativePointer pointer) => new(pointer);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(IntPtr value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to <see cref="bool"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to <see cref="bool"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(bool* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to <see cref="sbyte"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to <see cref="sbyte"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(sbyte* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to <see cref="float"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to <see cref="float"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(float* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to <see cref="ulong"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to <see cref="ulong"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(ulong* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to <see cref="long"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to <see cref="long"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(long* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to <see cref="uint"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to <see cref="uint"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(uint* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to <see cref="int"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to <see cref="int"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(int* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="IntPtr"/> pointing to a value of unspecified type to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="IntPtr"/> pointing to a value of unspecified type to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        unsafe public static implicit operator NativeArgument(void* value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="byte"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="byte"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(byte value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="bool"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="bool"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(bool value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="float"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="float"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(float value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="ulong"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="ulong"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(ulong value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="long"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="long"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(long value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="uint"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="uint"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(uint value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Defines an implicit cast from <see cref="int"/> to <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="value">The <see cref="int"/> object to cast as <see cref="NativeArgument"/>.</param>
#pragma warning disable CS1591
        public static implicit operator NativeArgument(int value) => new(value);
#pragma warning restore CS1591

        /// <summary>
        /// Releases the data held by the <see cref="NativeArgument"/>.
        /// </summary>
        /// <param name="disposing">Determines whether the method was called explicitly.</param>
        protected void Dispose(bool disposing)
        {
            // The disposing flag is ignored. Disposing only resets fields, exactly as CleanUp
            // does.
            CleanUp();
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Calling Dispose more than once has no further effect.
            Dispose(true);
        }
    }
}
