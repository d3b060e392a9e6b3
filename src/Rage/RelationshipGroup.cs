/*
 * Wraps a relationship group name together with the hash computed from it in the constructor.
 * Equality, both operators and the hash code compare that hash alone, so Name matters only for
 * display through ToString.
 */
using System;

namespace Rage
{
    /// <summary>
    /// A relationship group of peds, known by the joaat hash of its name.
    /// </summary>
    [Serializable]
    public struct RelationshipGroup : IEquatable<RelationshipGroup>
    {
        public RelationshipGroup(string name)
        {
            Name = name;
            // Hash is fixed here, once. A default value of the struct skips this constructor, so
            // it has Hash 0 and a null Name.
            Hash = Game.GetHashKey(name);
        }

        public string Name { get; }

        public uint Hash { get; }

        public static implicit operator RelationshipGroup(string name) => new RelationshipGroup(name);

        public static bool operator ==(RelationshipGroup a, RelationshipGroup b) => a.Hash == b.Hash;

        public static bool operator !=(RelationshipGroup a, RelationshipGroup b) => a.Hash != b.Hash;

        public bool Equals(RelationshipGroup other) => Hash == other.Hash;

        public override bool Equals(object obj) => obj is RelationshipGroup other && Equals(other);

        public override int GetHashCode() => (int)Hash;

        public override string ToString() => Name;
    }
}
