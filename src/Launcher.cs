using System;

namespace Rage
{
	/// <summary>
	/// RagePluginHook.exe: starts the game, hooks it and loads the plugins.
	/// </summary>
	internal static class Launcher
	{
		[STAThread]
		private static void Main()
		{
		}
	}
}
