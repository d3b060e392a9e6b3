using System;
using System.Linq;
using GTA5;

namespace Rage
{
	/// <summary>
	/// A model of the game, known by the joaat hash of its name.
	/// </summary>
	[Serializable]
	public struct Model : IEquatable<Model>
	{
		public Model(uint hash)
		{
			Hash = hash;
		}

		/// <summary>
		/// The name is hashed here, so two names that hash alike make equal models.
		/// </summary>
		public Model(string name) : this(Game.GetHashKey(name))
		{
		}

		public uint Hash { get; }

		/// <summary>
		/// Gets every model in the game's model list.
		/// </summary>
		public static Model[] Models => ModelList.Models.Select(info => new Model(info.Name)).ToArray();

		/// <summary>
		/// The game's models by the hash of their names, hashed once.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<uint, ModelInfo> ByHash = ModelList.Models.ToDictionary(info => Game.GetHashKey(info.Name));

		/// <summary>
		/// Unknown hashes still make a Model, but Info is null, Name is empty and IsValid is false.
		/// </summary>
		internal ModelInfo Info => ByHash.TryGetValue(Hash, out ModelInfo info) ? info : null;

		public string Name => Info?.Name ?? string.Empty;

		public bool IsValid => Info != null;

		public bool IsPed => Info?.Kind == ModelKind.Ped;

		public bool IsVehicle => Info?.Kind == ModelKind.Vehicle;

		public bool IsObject => Info?.Kind == ModelKind.Object;

		public bool IsWeapon => Info?.Kind == ModelKind.Weapon;

		/// <summary>
		/// Gets whether the game's model list gives this model a trait, such as human or police.
		/// </summary>
		internal bool Has(string trait) => Info?.Has(trait) == true;

		public static implicit operator Model(string name) => new Model(name);

		public static implicit operator Model(uint hash) => new Model(hash);

		public static implicit operator uint(Model model) => model.Hash;

		public static bool operator ==(Model a, Model b) => a.Hash == b.Hash;

		public static bool operator !=(Model a, Model b) => a.Hash != b.Hash;

		/// <summary>
		/// Equality and hashing use the hash alone, never the name.
		/// </summary>
		public bool Equals(Model other) => Hash == other.Hash;

		public override bool Equals(object obj) => obj is Model other && Equals(other);

		public override int GetHashCode() => (int)Hash;

		/// <summary>
		/// An unknown hash prints as eight hex digits, e.g. 0x0000002A.
		/// </summary>
		public override string ToString() => IsValid ? Name : $"0x{Hash:X8}";
	}
}
