/*
 * Enumerates a ped pool by address, keeping only entries that the entity pool provider resolves to
 * a Ped.
 */
using System.Runtime.CompilerServices;

namespace Rage
{
    public class PedPoolEnumerator : SimplePoolEnumerator<Ped>
    {
        public PedPoolEnumerator(ulong pool)
            : base(pool)
        {
        }

        /// <summary>
        /// The address is narrowed to uint for the lookup; any result that is not a Ped, a missing
        /// entry included, is invalid.
        /// </summary>
        protected override bool IsItemValid(ulong address) => Game.EntityPoolProvider.Get((uint)address) is Ped;

        /// <summary>
        /// Same lookup as above, returned as IHandleable.
        /// </summary>
        protected override IHandleable GetHandleableByAddress(ulong address) => Game.EntityPoolProvider.Get((uint)address);
    }
}
