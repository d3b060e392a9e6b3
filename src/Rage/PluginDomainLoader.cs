namespace Rage
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Threading;
	using Rage.Attributes;

	/// <summary>
	/// Loads and unloads the plugins: each runs its entry point in a new <see cref="GameFiber"/>.
	/// </summary>
	internal static class PluginDomainLoader
	{
		/// <summary>
		/// Guarded by locking the list itself. LoadedPlugins hands out copies, so callers can
		/// iterate while plugins load or unload.
		/// </summary>
		private static readonly List<Plugin> Plugins = new List<Plugin>();

		/// <summary>
		/// The attribute of the plugin that <see cref="Load"/> is reading: its types may need its probing paths before it is loaded.
		/// </summary>
		private static PluginAttribute Loading;

		static PluginDomainLoader()
		{
			// This is registered before any plugin loads, so the dependencies of a plugin's types
			// can resolve as soon as GetTypes reads them.
			AppDomain.CurrentDomain.AssemblyResolve += ResolveFromProbingPaths;
		}

		/// <summary>
		/// Gets the plugins that are loaded, in the order they were loaded.
		/// </summary>
		internal static Plugin[] LoadedPlugins
		{
			get { lock (Plugins) return Plugins.ToArray(); }
		}

		/// <summary>
		/// Gets the folder that plugins are loaded from: Plugins in <see cref="Game.InstallFolder"/>.
		/// </summary>
		internal static string PluginsFolder => Path.Combine(Game.InstallFolder, "Plugins");

		/// <summary>
		/// Loads every plugin in <see cref="PluginsFolder"/>.
		/// </summary>
		internal static void LoadAll()
		{
			if (!Directory.Exists(PluginsFolder)) return;

			// Ordinal case-insensitive order gives the same load order on every run, and so
			// decides which single-instance plugin gets in first.
			foreach (string filePath in Directory.GetFiles(PluginsFolder, "*.dll").OrderBy(path => path, StringComparer.OrdinalIgnoreCase))
				Load(filePath);
		}

		/// <summary>
		/// Loads a plugin and starts its entry point in a new fiber.
		/// </summary>
		/// <returns>The plugin, or <see langword="null"/> when the file is not a plugin that can be loaded now.</returns>
		internal static Plugin Load(string filePath)
		{
			string fileName = Path.GetFileName(filePath);
			Assembly assembly;

			// Loading from bytes leaves the file unlocked and gives the assembly no location, so
			// its dependencies come from the probing paths. Only I/O, access and bad-image
			// failures are logged and skipped; anything else reaches the caller.
			try
			{
				assembly = Assembly.Load(File.ReadAllBytes(filePath));
			}
			catch (Exception exception) when (exception is IOException || exception is BadImageFormatException || exception is UnauthorizedAccessException)
			{
				Game.LogTrivial($"Could not load {fileName}: {exception.Message}");
				return null;
			}

			var attribute = assembly.GetCustomAttributes<PluginAttribute>().FirstOrDefault();
			if (attribute == null)
			{
				Game.LogTrivial($"{fileName} is not a plugin: its assembly has no Rage.Attributes.Plugin attribute.");
				return null;
			}

			// Matched by plugin Name, not by file, so a second file declaring the same name is
			// refused.
			if (attribute.PrefersSingleInstance && LoadedPlugins.Any(loaded => loaded.Name == attribute.Name))
			{
				Game.LogTrivial($"{attribute.Name} prefers a single instance and is already loaded.");
				return null;
			}

			// Set around GetTypes, which can raise AssemblyResolve for this plugin before it is in
			// Plugins.
			Loading = attribute;
			// Without an EntryPoint setting, the first type named EntryPoint in any namespace must
			// supply a parameterless static Main, public or not.
			MethodInfo entryPoint = attribute.EntryPoint != null
				? FindMethod(assembly, attribute.EntryPoint)
				: assembly.GetTypes().FirstOrDefault(type => type.Name == "EntryPoint")?.GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			Loading = null;

			if (entryPoint == null)
			{
				Game.LogTrivial($"{fileName} has no entry point: {attribute.EntryPoint ?? "a static Main in a class named EntryPoint"}.");
				return null;
			}

			var plugin = new Plugin(filePath, assembly, attribute);
			// Added before the fiber starts, so the entry point already finds its plugin in
			// LoadedPlugins.
			lock (Plugins) Plugins.Add(plugin);
			Game.LogTrivial($"Loaded plugin {plugin.Name} by {attribute.Author} from {fileName}");

			// CreateDelegate throws ArgumentException unless the method is static, returns void
			// and takes no parameters. FindMethod matches by name only.
			var fiber = new GameFiber((ThreadStart)Delegate.CreateDelegate(typeof(ThreadStart), entryPoint), plugin.Name) { Plugin = plugin, IsEntryFiber = true };
			fiber.Start();
			return plugin;
		}

		/// <summary>
		/// Unloads a plugin: runs its exit point when asked, telling it whether the hook is terminating, aborts its fibers and deletes
		/// what it created and did not make persistent.
		/// </summary>
		internal static void Unload(Plugin plugin, bool runExitPoint, bool isTerminating = false)
		{
			lock (Plugins)
			{
				// Removing first makes the rest run once per plugin; a repeated or concurrent call
				// returns here.
				if (!Plugins.Remove(plugin)) return;
			}

			MethodInfo exitPoint = plugin.Attribute.ExitPoint == null ? null : FindMethod(plugin.Assembly, plugin.Attribute.ExitPoint);

			try
			{
				// An exit point with one parameter receives isTerminating; an exit point with none
				// is called without arguments.
				if (runExitPoint) exitPoint?.Invoke(null, exitPoint.GetParameters().Length == 1 ? new object[] { isTerminating } : null);
			}
			catch (TargetInvocationException exception)
			{
				// Only exceptions thrown inside the exit point are caught here, so the cleanup
				// below still runs.
				Game.LogTrivial($"The exit point of {plugin.Name} threw: {exception.InnerException}");
			}

			// Cleanup comes before Terminate, because Terminate may abort the calling fiber, and
			// nothing after that call would run.
			plugin.CleanupManager.Dispose();
			Game.Console.RemoveAll(plugin.Assembly);
			Game.RemoveFrameRenderHandlers(plugin.Assembly);
			Game.LogTrivial($"Unloaded plugin {plugin.Name}");
			Terminate(plugin);
		}

		/// <summary>
		/// Aborts the fibers of a plugin, the calling one last, and leaves the plugin loaded.
		/// </summary>
		internal static void Terminate(Plugin plugin)
		{
			foreach (GameFiber fiber in GameFiber.GetFibers(plugin))
			{
				// The calling fiber is skipped so the loop can finish; it is aborted last, below.
				if (fiber != GameFiber.Current) fiber.Abort();
			}

			// The caller is aborted only when its fiber belongs to this plugin.
			if (GameFiber.Current?.Plugin == plugin) GameFiber.Current.Abort();
		}

		/// <summary>
		/// Unloads a plugin and loads its file again.
		/// </summary>
		internal static void Reload(Plugin plugin)
		{
			Unload(plugin, true);
			// Reuses the path from the old instance. If Load refuses the file, the plugin stays
			// unloaded.
			Load(plugin.FilePath);
		}

		/// <summary>
		/// Has the game thread act on the plugin whose code calls this, while that code's fiber waits to be ended.
		/// </summary>
		internal static void ActOnActivePlugin(Action<Plugin> action)
		{
			// Code that is not on a plugin's fiber gets nothing done.
			Plugin plugin = GameFiber.Current?.Plugin;
			if (plugin == null) return;

			// The action runs later on the game thread, so it can unload this plugin without
			// aborting itself mid-call. Hibernate parks this fiber until it is ended.
			Hook.Post(() => action(plugin));
			GameFiber.Hibernate();
		}

		/// <summary>
		/// Finds a static method named "Type.Method", the type by its full or its plain name.
		/// </summary>
		private static MethodInfo FindMethod(Assembly assembly, string typeAndMethod)
		{
			// Splits at the last dot: "A.B.Type.Run" gives type "A.B.Type" and method "Run". A
			// string with no dot finds nothing.
			int dot = typeAndMethod.LastIndexOf('.');
			if (dot < 0) return null;

			string typeName = typeAndMethod.Substring(0, dot);
			Type type = assembly.GetTypes().FirstOrDefault(candidate => candidate.FullName == typeName || candidate.Name == typeName);
			return type?.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(method => method.Name == typeAndMethod.Substring(dot + 1));
		}

		/// <summary>
		/// Finds an assembly that a plugin, loaded or being loaded, needs in the folders of its <see cref="PluginAttribute.AssemblyProbingPaths"/>, relative to <see cref="Game.InstallFolder"/>.
		/// </summary>
		private static Assembly ResolveFromProbingPaths(object sender, ResolveEventArgs args)
		{
			string fileName = new AssemblyName(args.Name).Name + ".dll";

			// Loading is appended so a plugin still being read can resolve its dependencies. It is
			// null when no plugin is loading, and the ?? below covers that.
			foreach (PluginAttribute attribute in LoadedPlugins.Select(plugin => plugin.Attribute).Concat(new[] { Loading }))
			{
				// Paths are separated by semicolons; empty entries are skipped and each entry is
				// trimmed.
				foreach (string folder in (attribute?.AssemblyProbingPaths ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string path = Path.Combine(Game.InstallFolder, folder.Trim(), fileName);
					// The first folder that holds the file wins, checked in plugin load order.
					if (File.Exists(path)) return Assembly.LoadFrom(path);
				}
			}

			return null;
		}
	}
}
