// Stands in for the game: natives of its world and of its memory that no other group holds.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GTA5
{
	public static class MiscNatives
	{
		private static readonly Dictionary<uint, IntPtr> EntityMemory = new Dictionary<uint, IntPtr>();

		internal static void Register(Dictionary<string, NativeHandler> natives)
		{
			natives["GET_ENTITY_ADDRESS"] = context =>
			{
				uint handle = context.GetUInt(0);
				if (!EntityMemory.TryGetValue(handle, out IntPtr address)) EntityMemory[handle] = address = Marshal.AllocHGlobal(0x200);
				context.SetResult((ulong)(long)address);
			};

			// The ground is flat at Z = 0 everywhere.
			natives["GET_GROUND_Z_FOR_3D_COORD"] = context =>
			{
				Marshal.Copy(new[] { 0f }, 0, context.GetPointer(3), 1);
				context.SetResult(context.GetFloat(2) >= 0f);
			};
		}
	}
}
