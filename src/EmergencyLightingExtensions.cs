/*
 * Lets callers test an emergency lighting reference for null and validity in one call.
 */
using System.Runtime.InteropServices;

public static class EmergencyLightingExtensions
{
	[return: MarshalAs (UnmanagedType.U1)]
	public static bool Exists(this Rage.EmergencyLighting els) => els != null && els.IsValid();
}
