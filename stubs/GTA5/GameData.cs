// Stands in for the game: its achievement progress, its script threads, whether North Yankton is loaded, its text
// labels, a block of memory that stands for its code (for pattern scans) and its block of script globals.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GTA5
{
	public static class GameData
	{
		/// <summary>
		/// The game edition: the legacy one, not the enhanced.
		/// </summary>
		public const bool IsEnhancedEdition = false;

		/// <summary>
		/// The player's progress (0 to 100) of the achievements that have any, by achievement id.
		/// </summary>
		public static readonly Dictionary<int, int> AchievementProgress = new Dictionary<int, int> { [43] = 100, [40] = 100, [41] = 60 };

		/// <summary>
		/// The scripts that the game can start.
		/// </summary>
		public static readonly string[] Scripts = { "main", "blip_controller", "shop_controller", "taxiService", "carwash1", "golf", "tennis" };

		/// <summary>
		/// The script threads running: thread id and script name.
		/// </summary>
		public static readonly List<KeyValuePair<uint, string>> RunningScripts = new List<KeyValuePair<uint, string>>
		{
			new KeyValuePair<uint, string>(1, "main"),
			new KeyValuePair<uint, string>(2, "blip_controller"),
			new KeyValuePair<uint, string>(3, "shop_controller"),
		};

		private static uint _LastThreadId = 3;

		/// <summary>
		/// Starts a script thread, if the game has a script of that name.
		/// </summary>
		/// <returns>The thread's id, or 0.</returns>
		public static uint StartScript(string name)
		{
			if (Array.IndexOf(Scripts, name) < 0) return 0;
			lock (RunningScripts) RunningScripts.Add(new KeyValuePair<uint, string>(++_LastThreadId, name));
			return _LastThreadId;
		}

		/// <summary>
		/// Whether North Yankton's map is loaded beside Los Santos.
		/// </summary>
		public static bool IsNorthYanktonLoaded { get; set; }

		/// <summary>
		/// The local player's name.
		/// </summary>
		public const string PlayerName = "Franklin";

		/// <summary>
		/// How the members of one relationship group feel towards another, by the groups' hashes.
		/// </summary>
		public static readonly Dictionary<(uint Source, uint Target), int> Relationships = new Dictionary<(uint, uint), int>();

		public static readonly Dictionary<string, string> TextLabels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			["ADDER"] = "Adder",
			["POLICE"] = "Police Cruiser",
			["WT_PIST"] = "Pistol",
			["WT_RIFLE_CBN"] = "Carbine Rifle",
			["HUD_CASH"] = "$~1~",
			["PM_PAUSE_HDR"] = "Grand Theft Auto V",
		};

		/// <summary>
		/// The size of the block that stands for the game's code.
		/// </summary>
		public const int CodeSize = 0x10000;

		/// <summary>
		/// The block that stands for the game's code: filler bytes, with a few known instruction sequences at fixed offsets.
		/// </summary>
		public static readonly IntPtr Code = CreateCode();

		/// <summary>
		/// The number of script globals.
		/// </summary>
		public const int GlobalCount = 0x4000;

		/// <summary>
		/// The block of script globals, 8 bytes each.
		/// </summary>
		public static readonly IntPtr Globals = Allocate(new byte[GlobalCount * 8]);

		private static IntPtr CreateCode()
		{
			var bytes = new byte[CodeSize];
			for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)(0x90 ^ (i * 7 % 13));

			// mov rax, [rip+0x1234]; test rax, rax, at 0x1000 and again at 0x8000.
			byte[] load = { 0x48, 0x8B, 0x05, 0x34, 0x12, 0x00, 0x00, 0x48, 0x85, 0xC0 };
			load.CopyTo(bytes, 0x1000);
			load.CopyTo(bytes, 0x8000);

			// lea rcx, [rip+0x55AA]; call, at 0x2400.
			new byte[] { 0x48, 0x8D, 0x0D, 0xAA, 0x55, 0x00, 0x00, 0xE8 }.CopyTo(bytes, 0x2400);

			return Allocate(bytes);
		}

		private static IntPtr Allocate(byte[] bytes)
		{
			IntPtr block = Marshal.AllocHGlobal(bytes.Length);
			Marshal.Copy(bytes, 0, block, bytes.Length);
			return block;
		}
	}
}
