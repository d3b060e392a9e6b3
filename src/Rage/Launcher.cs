/*
 * Runs the hook. It attaches the hook to a new game process, loads the plugins and runs the game.
 * After that it unloads each plugin as terminating and exits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using GTA5;

[assembly: InternalsVisibleTo("RagePluginHook.Tests")]

namespace Rage
{
	/// <summary>
	/// RagePluginHook.exe: starts the game, hooks it, loads the plugins and reads console lines from standard input.
	/// </summary>
	internal static class Launcher
	{
		[STAThread]
		private static void Main()
		{
			var process = new GameProcess();
			Hook.Attach(process);
			Game.LogTrivial($"RagePluginHook started over game build {Game.BuildNumber} in {Game.InstallFolder}");
			PluginDomainLoader.LoadAll();

			new Thread(() =>
			{
				string line;
				Game.Console.IsOpen = true;
				while ((line = System.Console.ReadLine()) != null)
				{
					// The lambda runs later on the game thread, and line is one variable reused by
					// every pass, so each posted command needs its own copy.
					string typed = line;
					Hook.Post(() => Game.Console.Execute(typed));
				}

				Game.Console.IsOpen = false;
			}) { IsBackground = true }.Start();

			process.Run();

			// LoadedPlugins returns a copy, so Unload removing entries cannot upset this loop.
			foreach (Plugin plugin in PluginDomainLoader.LoadedPlugins)
				PluginDomainLoader.Unload(plugin, true, isTerminating: true);

			Environment.Exit(0);
		}
	}
}
