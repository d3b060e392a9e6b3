// Stands in for the game: its euphoria override messages, kept as the last message that each ped received.
using System.Collections.Generic;

namespace GTA5
{
	public sealed class EuphoriaMessage
	{
		public string Name;
		public Dictionary<string, ulong> Arguments = new Dictionary<string, ulong>();
	}

	public static class EuphoriaNatives
	{
		private static Dictionary<string, ulong> _Pending = new Dictionary<string, ulong>();

		/// <summary>
		/// The last message that each ped received, by the ped's handle.
		/// </summary>
		public static readonly Dictionary<uint, EuphoriaMessage> LastMessages = new Dictionary<uint, EuphoriaMessage>();

		internal static void Register(Dictionary<string, NativeHandler> natives)
		{
			natives["START_NEW_OVERRIDE_MESSAGE"] = context => _Pending = new Dictionary<string, ulong>();
			natives["ADD_OVERRIDE_MESSAGE_ARGUMENT"] = context => _Pending[context.GetString(0)] = context.GetArgument(1);
			natives["SEND_OVERRIDE_MESSAGE_TO_PED"] = context =>
			{
				LastMessages[context.GetUInt(0)] = new EuphoriaMessage { Name = context.GetString(1), Arguments = _Pending };
				_Pending = new Dictionary<string, ulong>();
			};
		}
	}
}
