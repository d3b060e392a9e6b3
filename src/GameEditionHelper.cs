using System.Runtime.InteropServices;

/// <summary>
/// A helper class used to determine the game edition.
/// </summary>
public class GameEditionHelper
{
	/// <summary>
	/// U1 marshals the result as a one-byte boolean.
	/// </summary>
	[return: MarshalAs (UnmanagedType.U1)]
	public static bool IsEnhancedEdition() => GTA5.GameData.IsEnhancedEdition;
}
