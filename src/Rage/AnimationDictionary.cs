namespace Rage
{
	using System;
	
	/// <summary>
	/// Represents an animation dictionary in the game.
	/// </summary>
	public struct AnimationDictionary : INamedAsset
	{
		/// <summary>
		/// Initializes a new instance of <see cref="AnimationDictionary"/> with the specified name.
		/// </summary>
		/// <param name="name">A <see cref="string"/> containing the name of this <see cref="AnimationDictionary"/>.</param>
		public AnimationDictionary(string name) => Name = name;

		/// <summary>
		/// Holds the loaded names for all instances, because the struct carries nothing but its
		/// name. Copies made from the same name therefore see each other's Load and Dismiss. Every
		/// access locks this set. Load adds a name only when the game lists it, so an unknown name
		/// is ignored and never reads as loaded. LoadAndWait does the same as Load.
		/// </summary>
		private static readonly System.Collections.Generic.HashSet<string> Loaded = new System.Collections.Generic.HashSet<string>();

		/// <summary>
		/// Gets whether the game has this asset: every one it has loads at once.
		/// </summary>
		internal bool Exists => GTA5.ModelList.Animations.ContainsKey(Name);
		
		/// <summary>
		/// Gets a <see cref="System.String"/> containing the name of this <see cref="Rage.AnimationDictionary"/>.
		/// </summary>
		public string Name
		{
			// Null for a default-constructed value, since only the constructor assigns it.
			get;
		}

		/// <summary>
		/// Gets a <see cref="System.Boolean"/> indicating whether this <see cref="AnimationDictionary"/> has finished loading into memory.
		/// </summary>
		public bool IsLoaded
		{
			// True from a Load of a listed name until a Dismiss of that name, made through any
			// copy.
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get { lock (Loaded) return Loaded.Contains(Name); }
		}

		/// <summary>
		/// Initiates a request to load this <see cref="AnimationDictionary"/>.  Loading of the dictionary will begin on the next tick.  Use the Loaded property to determine when it is ready to be used.
		/// </summary>
		public void Load() { if (Exists) lock (Loaded) Loaded.Add(Name); }
		
		/// <summary>
		/// Loads stream assets of this AnimationDictionary into GTA V's memory.
		/// It will cause a freeze, until the asset is loaded. How long it will be a freeze
		/// depends on a stream asset size.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// The stream asset does not exist.
		/// </exception>
		/// <remarks>
		/// GamePool for the stream asset enumeration should be refreshed after calling that method.
		/// </remarks>
		public void LoadAndWait() => Load();

		/// <summary>
		/// Dismisses the <see cref="AnimationDictionary"/>, removing a request to load this set.  This neither immediately nor guarantees the dictionary will be removed from memory until all dependencies to it are removed.
		/// </summary>
		public void Dismiss() { lock (Loaded) Loaded.Remove(Name); }
		/// <summary>
		/// Creates a new <see cref="Rage.AnimationDictionary"/> instance from the provided value.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Thrown if the value to convert is <see langword="null" />.</exception>
		public static implicit operator AnimationDictionary(string animationDictionaryName) => new AnimationDictionary(animationDictionaryName);

		/// <summary>
		/// Implicitly converts an <see cref="AnimationDictionary"/> to its <c>string</c> representation.
		/// </summary>
		public static implicit operator string(AnimationDictionary animationDictionary) => animationDictionary.Name;
	}
}
