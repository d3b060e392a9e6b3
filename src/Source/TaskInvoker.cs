using System;

namespace Rage
{
    /// <summary>
    /// Gives tasks to a ped.
    /// </summary>
    [Serializable]
    public sealed class TaskInvoker
    {
        internal TaskInvoker(Ped ped)
        {
            Ped = ped;
        }

        public Ped Ped { get; }
    }
}
