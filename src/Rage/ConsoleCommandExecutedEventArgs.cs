/*
 * Carries the console command that ran and its argument array to handlers; both are set once, in
 * the constructor.
 */
using System;

namespace Rage
{
	[Serializable]
	public sealed class ConsoleCommandExecutedEventArgs : System.EventArgs
	{
		public ConsoleCommandExecutedEventArgs(Rage.ConsoleCommands.ConsoleCommand command, object[] arguments)
		{
			this.Command = command;
			this.Arguments = arguments;
		}

		public Rage.ConsoleCommands.ConsoleCommand Command { get; private set; }

		public object[] Arguments { get; private set; }
	}
}
