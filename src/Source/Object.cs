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
    }
}
