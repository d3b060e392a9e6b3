using System;
using System.IO;
using System.Reflection;

using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents an auto-completer to complete a console command parameter input as file name into a loaded plugin (alive in current runtime).
    /// </summary>
    [Serializable]
    public sealed unsafe class ConsoleCommandLoadedPluginFileNameParameterAutoCompleter : ConsoleCommandPluginFileNameParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandLoadedPluginFileNameParameterAutoCompleter"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandLoadedPluginFileNameParameterAutoCompleter(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        protected sealed override bool CheckCondition(string filePath)
        {
            bool hasPlugin = false;

            // Any exception during the check, whether from the base filter or from reading
            // assembly names, is swallowed and counts as not loaded.
            try
            {
                // Files that fail the base ".dll" filter are rejected before any assembly lookup.
                if (!base.CheckCondition(filePath)) return false;

                string assemblyName = Path.GetFileNameWithoutExtension(filePath);

                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    // The file name without its extension is matched against each loaded
                    // assembly's simple name, ignoring case. For example, "MyPlugin.dll" matches
                    // an assembly named "myplugin".
                    if (string.Equals(assembly.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase)) hasPlugin = true;
                }
            }
            catch
            {
            }

            return hasPlugin;
        }
    }
}
