using System;

namespace Rage
{
    /// <summary>
    /// This represents a unique object which determines the function of a ped.
    /// </summary>
    [Serializable]
    public struct DecisionMaker
    {
        /// <summary>
        /// The unsigned 32-bit CRC hash value which represents this instance.
        /// </summary>
        public uint Hash { get; }


        public DecisionMaker(uint hash) => Hash = hash;
        /// <summary>
        /// Only the hash of the name is kept, so a name and its hash give instances with equal
        /// Hash, and the name cannot be read back.
        /// </summary>
        public DecisionMaker(string name) : this(Game.GetHashKey(name)) { }


        /// <summary>
        /// Performs an implicit cast from <see cref="string"/> to <see cref="DecisionMaker"/>.
        /// </summary>
        public static implicit operator DecisionMaker(string modelName) => new DecisionMaker(modelName);

        /// <summary>
        /// Performs an implicit cast from <see cref="uint"/> to <see cref="DecisionMaker"/>.
        /// </summary>
        public static implicit operator DecisionMaker(uint hash) => new DecisionMaker(hash);

        /// <summary>
        /// Performs an implicit cast from <see cref="DecisionMaker"/> to <see cref="uint"/>.
        /// </summary>
        public static implicit operator uint(DecisionMaker decisionMaker) => decisionMaker.Hash;


        /// <summary>
        /// Assigns this decision maker to a native ped.
        /// </summary>
        /// <param name="ped">A native ped instance.</param>
        public void AssignTo(Ped ped) => ped.DecisionMaker = this;
    }
}
