namespace Rage
{
	using System.IO;
	using System.Reflection;
	using Rage.Attributes;

	/// <summary>
	/// A plugin that the hook has loaded: an assembly marked with <see cref="PluginAttribute"/>.
	/// </summary>
	public sealed class Plugin
	{
		/// <summary>
		/// Nothing is checked here. Name reads attribute and FileName reads filePath, so the loader
		/// only builds a plugin after it has found a non-null attribute.
		/// </summary>
		internal Plugin(string filePath, Assembly assembly, PluginAttribute attribute)
		{
			FilePath = filePath;
			Assembly = assembly;
			Attribute = attribute;
		}

		/// <summary>
		/// Gets the name of the plugin, from its <see cref="PluginAttribute"/>.
		/// </summary>
		public string Name => Attribute.Name;

		/// <summary>
		/// Gets the path of the file that the plugin was loaded from.
		/// </summary>
		public string FilePath { get; }

		/// <summary>
		/// Gets the name of the file that the plugin was loaded from.
		/// </summary>
		public string FileName => Path.GetFileName(FilePath);

		/// <summary>
		/// Gets the plugin's assembly.
		/// </summary>
		public Assembly Assembly { get; }

		/// <summary>
		/// Gets the plugin's settings.
		/// </summary>
		public PluginAttribute Attribute { get; }

		/// <summary>
		/// Holds what the plugin created, to delete it when the plugin is unloaded.
		/// </summary>
		internal CleanupManager CleanupManager { get; } = new CleanupManager();
	}
}
