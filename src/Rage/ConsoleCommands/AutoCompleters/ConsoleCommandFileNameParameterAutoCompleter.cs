using System;
using System.Collections.Generic;
using System.IO;

using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents an auto-completer to complete a console command parameter input as file name usable for console commands.
    /// </summary>
    [Serializable]
    public unsafe class ConsoleCommandFileNameParameterAutoCompleter : ConsoleCommandParameterAutoCompleter
    {
        private List<string> BuildForSupplyingFileNames;
        private string BuildForFileDirectory;
        private Predicate<string> BuildForPredicate;

        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandFileNameParameterAutoCompleter"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        /// <param name="path">The path to look for the files to build the auto-complete options.</param>
        /// <param name="predicate">
        /// The additional predicate used to check for the files found in the <paramref name="path"/> for the
        /// filtering on whether or not to add the file to the auto-complete options.
        /// </param>
        public ConsoleCommandFileNameParameterAutoCompleter(Type type, string path, Predicate<string> predicate) : base(type)
        {
            BuildForSupplyingFileNames = new List<string>();
            BuildForFileDirectory = Path.Combine(Game.InstallFolder, path.Replace('\\', Path.DirectorySeparatorChar));
            BuildForPredicate = predicate;
        }

        /// <summary>
        /// Sets the predicate that checks each file found for whether to add it to the options.
        /// </summary>
        /// <summary>
        /// Gets the folder whose files this completes.
        /// </summary>
        internal string Folder => BuildForFileDirectory;

        protected Predicate<string> Predicate
        {
            set => BuildForPredicate = value;
        }

        /// <inheritdoc />
        public override void UpdateOptions()
        {
            Options.Clear();
            BuildForSupplyingFileNames.Clear();

            if (!Directory.Exists(BuildForFileDirectory)) return;

            foreach (string filePath in Directory.GetFiles(BuildForFileDirectory))
            {
                if (!BuildForPredicate(filePath)) continue;

                string supplyingFileName = Path.GetFileName(filePath);
                BuildForSupplyingFileNames.Add(supplyingFileName);
                Options.Add(supplyingFileName);
            }
        }
    }
}
