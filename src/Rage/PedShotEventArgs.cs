/*
 * Carries the ped that was shot and the ped that shot it, along with the base position, all fixed
 * at construction.
 */
using System;

namespace Rage
{
    [Serializable]
    public sealed class PedShotEventArgs : SpatialEventArgs
    {
        public PedShotEventArgs(Vector3 position, Ped victim, Ped shooter)
            : base(position)
        {
            this.Victim = victim;
            this.Shooter = shooter;
        }

        public Ped Victim { get; }

        public Ped Shooter { get; }
    }
}
