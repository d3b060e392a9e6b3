using System;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// An auto-complete option together with the <see cref="IHandleable"/> that it names.
    /// </summary>
    [Serializable]
    public sealed class OptionHandleablePair
    {
        public OptionHandleablePair(string option, IHandleable handleable)
        {
            Option = option;
            Handleable = handleable;
        }

        public string Option { get; }

        public IHandleable Handleable { get; }
    }
}
