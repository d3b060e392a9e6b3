using System;

namespace Rage
{
    /// <summary>
    /// An object in the game world: a prop, or a weapon lying in the world.
    /// </summary>
    [Serializable]
    public class Object : Entity
    {
        protected internal Object(PoolHandle handle) : base(handle)
        {
        }

        /// <summary>
        /// Creates an object of a model at a position, turned to a heading.
        /// </summary>
        public Object(Model model, Vector3 position, float heading)
        {
            // Only object or weapon models are accepted here; ped and vehicle models are not.
            Place(model, position, heading, candidate => candidate.IsObject || candidate.IsWeapon);
        }
    }
}
