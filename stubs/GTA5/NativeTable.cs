// Stands in for the game: its table of natives, one handler per native that the hook's code calls,
// and the handles that the game gives to what its natives create.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace GTA5
{
	/// <summary>
	/// The arguments and the result of one native call: each argument and each result field is one 64-bit slot.
	/// </summary>
	public sealed unsafe class NativeContext
	{
		private readonly ulong* _Arguments;

		public NativeContext(ulong* arguments, int argumentCount)
		{
			_Arguments = arguments;
			ArgumentCount = argumentCount;
		}

		public int ArgumentCount { get; }

		/// <summary>
		/// The result: one slot, or three for a vector.
		/// </summary>
		public ulong[] Result { get; } = new ulong[3];

		public ulong GetArgument(int index)
		{
			if (index >= ArgumentCount) throw new ArgumentException($"The native takes at least {index + 1} arguments; {ArgumentCount} were given.");
			return _Arguments[index];
		}

		public int GetInt(int index) => (int)GetArgument(index);

		public uint GetUInt(int index) => (uint)GetArgument(index);

		public bool GetBool(int index) => (GetArgument(index) & 0xFF) != 0;

		public float GetFloat(int index)
		{
			uint bits = (uint)GetArgument(index);
			return *(float*)&bits;
		}

		public string GetString(int index) => Marshal.PtrToStringAnsi((IntPtr)(long)GetArgument(index));

		public IntPtr GetPointer(int index) => (IntPtr)(long)GetArgument(index);

		public void SetResult(ulong value) => Result[0] = value;

		public void SetResult(bool value) => Result[0] = value ? 1UL : 0UL;

		public void SetResult(float value) => Result[0] = *(uint*)&value;

		private static IntPtr _StringResult;

		/// <summary>
		/// Sets a string result, kept in the game's one result buffer until the next string result.
		/// </summary>
		public void SetResult(string value)
		{
			Marshal.FreeHGlobal(_StringResult);
			_StringResult = value == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(value);
			Result[0] = (ulong)(long)_StringResult;
		}

		public void SetResult(float x, float y, float z)
		{
			SetResult(x);
			Result[1] = *(uint*)&y;
			Result[2] = *(uint*)&z;
		}
	}

	public delegate void NativeHandler(NativeContext context);

	public static class NativeTable
	{
		private static int _LastHandle;

		/// <summary>
		/// Gives a new handle, unique among everything that the game has given one.
		/// </summary>
		public static uint NewHandle() => (uint)Interlocked.Increment(ref _LastHandle);

		/// <summary>
		/// The natives of the game, by name.
		/// </summary>
		public static readonly Dictionary<string, NativeHandler> Natives = new Dictionary<string, NativeHandler>(StringComparer.OrdinalIgnoreCase);

		static NativeTable()
		{
			CameraNatives.Register(Natives);
			EuphoriaNatives.Register(Natives);
			MiscNatives.Register(Natives);
		}
	}
}
