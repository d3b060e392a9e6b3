using System.Runtime.InteropServices;

/// <summary>
/// Provides extensions methods for all entities in the game.
/// </summary>
public static class EntityExtensions
{
	/// <summary>
	/// Determines whether the specified <seealso cref="Rage.Fire"/> exists in the game.
	/// </summary>
	///<remarks>
	/// Objects acquired via a script function are automatically removed from the script pool.  This method can be used to verify the existence of acquired
	/// <seealso cref="Rage.Fire"/> objects.
	/// </remarks>
	[return: MarshalAs (UnmanagedType.U1)]
	public static bool Exists(this Rage.Fire fire) => fire != null && fire.IsValid();

	///<summary>
	/// Determines whether the handleable entity exists in the game.
	/// </summary>
	///<remarks>
	/// Objects acquired via a script function are automatically removed from the script pool.  This method can be used to verify the existence of acquired
	/// <see cref="Rage.IHandleable"/> entities.
	/// </remarks>
	[return: MarshalAs (UnmanagedType.U1)]
	public static bool Exists(this Rage.IHandleable entity) => entity != null && entity.IsValid();
}
