/*
 * Carries the ped that was run over and the vehicle that hit it, along with the base position, all
 * fixed at construction.
 */
using System;

namespace Rage
{
    [Serializable]
    public sealed class PedRunOverEventArgs : SpatialEventArgs
    {
        public PedRunOverEventArgs(Vector3 position, Ped ped, Vehicle vehicle)
            : base(position)
        {
            this.Ped = ped;
            this.Vehicle = vehicle;
        }

        public Ped Ped { get; }

        public Vehicle Vehicle { get; }
    }
}
