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
        public extern uint Hash { get; }


        public extern DecisionMaker(uint hash);
        public extern DecisionMaker(string name);


        /// <summary>
        /// Performs an implicit cast from <see cref="string"/> to <see cref="DecisionMaker"/>.
        /// </summary>
        public static extern implicit operator DecisionMaker(string modelName);

        /// <summary>
        /// Performs an implicit cast from <see cref="uint"/> to <see cref="DecisionMaker"/>.
        /// </summary>
        public static extern implicit operator DecisionMaker(uint hash);

        /// <summary>
        /// Performs an implicit cast from <see cref="DecisionMaker"/> to <see cref="uint"/>.
        /// </summary>
        public static extern implicit operator uint(DecisionMaker decisionMaker);


        /// <summary>
        /// Assigns this decision maker to a native ped.
        /// </summary>
        /// <param name="ped">A native ped instance.</param>
        public extern void AssignTo(Ped ped);
    }
}
