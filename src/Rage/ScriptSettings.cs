using System.Collections.Generic;

namespace Rage
{
	/// <summary>
	/// Named settings that the hook keeps for the scripts while it runs.
	/// </summary>
	internal static class ScriptSettings
	{
		private static readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

		internal static bool GetBool(string name)
		{
			// An unset name reads as false, the same as one set to false.
			lock (Bools) return Bools.TryGetValue(name, out bool value) && value;
		}

		internal static void SetBool(string name, bool value)
		{
			lock (Bools) Bools[name] = value;
		}
	}
}
