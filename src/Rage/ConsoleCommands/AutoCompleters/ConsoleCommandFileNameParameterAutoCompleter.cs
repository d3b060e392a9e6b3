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
        private List<string> _FileNames;
        private string _Folder;
        private Predicate<string> _Predicate;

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
            _FileNames = new List<string>();
            // Backslashes become the platform separator so that relative paths such as
            // "RagePluginHook\Snippets" resolve under the install folder. A rooted path replaces
            // the install folder entirely, because Path.Combine keeps the rooted part.
            _Folder = Path.Combine(Game.InstallFolder, path.Replace('\\', Path.DirectorySeparatorChar));
            // The predicate is stored as given. A null predicate makes UpdateOptions throw as soon
            // as a file is found.
            _Predicate = predicate;
        }

        /// <summary>
        /// Sets the predicate that checks each file found for whether to add it to the options.
        /// </summary>
        /// <summary>
        /// Gets the folder whose files this completes.
        /// </summary>
        internal string Folder => _Folder;

        protected Predicate<string> Predicate
        {
            // The setter is write-only so subclasses can swap the filter after base construction.
            // The new filter takes effect on the next UpdateOptions.
            set => _Predicate = value;
        }

        /// <inheritdoc />
        public override void UpdateOptions()
        {
            Options.Clear();
            // _FileNames mirrors Options entry for entry, so both lists are cleared together.
            _FileNames.Clear();

            // A missing folder leaves both lists empty instead of throwing.
            if (!Directory.Exists(_Folder)) return;

            // Only files directly in the folder are listed, not those in subfolders. The order is
            // whatever the file system returns.
            foreach (string filePath in Directory.GetFiles(_Folder))
            {
                // The predicate sees the full path, but only the bare file name is stored.
                if (!_Predicate(filePath)) continue;

                string fileName = Path.GetFileName(filePath);
                _FileNames.Add(fileName);
                Options.Add(fileName);
            }
        }
    }
}
