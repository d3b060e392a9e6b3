using System;

namespace Rage
{
    /// <summary>
    /// A task that a ped performs.
    /// </summary>
    [Serializable]
    public class Task
    {
        /// <summary>
        /// IsActive compares by reference, so only this instance counts as current, not another
        /// task with the same Id.
        /// </summary>
        internal Task(Ped ped, uint id, string name)
        {
            Ped = ped;
            Id = id;
            Name = name;
        }

        public Ped Ped { get; }

        public uint Id { get; }

        public string Name { get; }

        /// <summary>
        /// Gets whether this is still its ped's current task.
        /// </summary>
        public bool IsActive => Ped.Exists() && Ped.Tasks.CurrentTask == this;
    }
}
