using System.Dynamic;

namespace Rage.Native
{
    /// <summary>
    /// Represents a dynamic function of the native RAGE plugin hook, provides quick management of calling the C# counterparts.
    /// </summary>
    public sealed unsafe class DynamicNativeFunction : DynamicObject
    {
        internal DynamicNativeFunction()
        {
        }

        /// <inheritdoc/>
        public sealed override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            // A null argument array is treated as a call with no arguments.
            int argumentCount = args?.Length ?? 0;
            var arguments = new NativeArgument[argumentCount];

            for (int i = 0; i < argumentCount; ++i)
                arguments[i] = NativeArgument.FromObject(args[i]);

            // The return type is always void, so dynamic calls cannot request a typed result.
            // Returning true means the binder never falls back to a missing-member error.
            result = NativeFunction.CallByName(binder.Name, typeof(void), arguments);

            return true;
        }
    }
}
