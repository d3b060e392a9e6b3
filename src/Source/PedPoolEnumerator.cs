using System.Runtime.CompilerServices;

namespace Rage
{
    public class PedPoolEnumerator : SimplePoolEnumerator<Ped>
    {
        public PedPoolEnumerator(ulong pool)
            : base(pool)
        {
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        protected override extern bool IsItemValid(ulong address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        protected override extern IHandleable GetHandleableByAddress(ulong address);
    }
}
