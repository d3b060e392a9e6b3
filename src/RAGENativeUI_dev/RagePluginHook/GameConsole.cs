using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rage
{
	/// <summary>
	/// Main interface of interacting with the game console.
	/// </summary>
	[Serializable]
	public sealed class GameConsole : HookMarshalByRefObject
	{
		internal GameConsole()
		{
		}

		/// <summary>
		/// Returns whether the game console currently should be open.
		/// </summary>
		/// <value>"true" if the console currently draws to the screen and receives input, otherwise "false".</value>
		public bool IsOpen
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		/// <summary>
		/// Prints text to the game console.
		/// </summary>
		/// <param name="text">The text to print to console.</param>
		public void Print(string text)
		{
			Game.LogTrivial(text);
		}

		/// <summary>
		/// Prints empty line to the game console.
		/// </summary>
		public void Print()
		{
			Print(string.Empty);
		}

		/// <summary>
		/// Executes a line typed at the console.
		/// </summary>
		/// <param name="line">The line.</param>
		internal void Execute(string line)
		{
			if (!string.IsNullOrWhiteSpace(line)) Print($"Unknown command: {line.Trim()}");
		}

		protected override void InitializeHookCommands()
		{
		}

		protected override void InitializeHookVariables()
		{
		}
	}
}
