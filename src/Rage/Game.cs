using Rage.Native;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rage
{
	/// <summary>
	/// Provides functionality for accessing, creating and modifying the game world.
	/// </summary>
	public static class Game
	{
		/// <summary>
		/// Occurs when the game is rendering a new frame.
		/// </summary>
		/// <remarks>
		/// Draw commands to the graphics object provided use the native screen resolution (see <see cref="P:Rage.Game.Resolution" />).
		/// </remarks>
		public static event EventHandler<GraphicsEventArgs> FrameRender;

		/// <summary>
		/// Occurs for each 2D and 3D rendering event of the game.
		/// </summary>
		/// <remarks>
		/// <para>Note that this event is very frequent and may occur multiple times per frame. If you need access for the 2D game render hook, please see <see cref="E:Rage.Game.FrameRender" />.</para>
		/// <para>Draw commands to the graphics object provided use the rendering resolution of the game (which may be different from the native screen resolution).</para>
		/// </remarks>
		public static event EventHandler<GraphicsEventArgs> RawFrameRender;

		/// <summary>
		/// Gets the hook's pool of entities and other handleables.
		/// </summary>
		public static EntityPoolProvider EntityPoolProvider { get; } = new EntityPoolProvider();

		/// <summary>
		/// Gets the folder that the game and the hook run in.
		/// </summary>
		public static string InstallFolder => System.IO.Path.GetDirectoryName(typeof(Game).Assembly.Location);

		/// <summary>
		/// Logs an exception that the hook handled, and notifies the user of it.
		/// </summary>
		/// <param name="exception">The exception that was handled.</param>
		public static void LogAndNotifyHandled(Exception exception)
		{
			// The log gets the whole exception including its stack trace, while the user is shown
			// only Message.
			LogTrivial($"Handled exception: {exception}");
			DisplayNotification(exception.Message);
		}

		/// <summary>
		/// This lock is private, so no code outside this class can take it.
		/// </summary>
		private static readonly object LogLock = new object();

		/// <summary>
		/// Appends a line to RagePluginHook.log in <see cref="InstallFolder"/>, with the time and the calling plugin, and prints it.
		/// </summary>
		private static void Log(string text)
		{
			// Outside a fiber, or with no plugin, the line gets no "Name: " prefix.
			string plugin = GameFiber.Current?.Plugin?.Name;
			// The time is written to the millisecond, followed by the plugin prefix and then the
			// text.
			string line = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {(plugin == null ? "" : plugin + ": ")}{text}";

			// The lock serialises the file append and the console write, so lines from different
			// threads do not interleave and keep the same order in both.
			lock (LogLock)
			{
				// AppendAllText opens and closes the file on every call and creates the file if it
				// is missing.
				System.IO.File.AppendAllText(System.IO.Path.Combine(InstallFolder, "RagePluginHook.log"), line + Environment.NewLine);
				System.Console.WriteLine(line);
			}
		}

		/// <summary>
		/// Gets or sets whether the game is paused (eg. opening the map or the pause menu).
		/// </summary>
		public static bool IsPaused
		{
			// MarshalAs U1 marshals the bool as one byte for native callers, instead of the
			// four-byte Win32 BOOL default.
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// Adds all methods decorated with attribute in specified array to the game console.
		/// </summary>
		/// <param name="methods">The array of methods to add to console.</param>
		public static void AddConsoleCommands(MethodInfo[] methods)
		{
			foreach (MethodInfo method in methods)
			{
				// Only static methods are taken, and an attribute is added only when one is
				// present; instance methods are skipped.
				if (method.IsStatic && method.GetCustomAttribute<Attributes.ConsoleCommandAttribute>() is { } attribute)
					Console.Add(ConsoleCommands.ConsoleCommand.FromMethod(method, attribute));
			}
		}

		/// <summary>
		/// Adds all methods decorated with attribute in specified array to the game console.
		/// </summary>
		/// <param name="types">The array of types which methods should be added to console.</param>
		public static void AddConsoleCommands(Type[] types)
		{
			// DeclaredOnly leaves out inherited statics, so a base type's commands are added only
			// when that type is itself listed.
			const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

			foreach (Type type in types)
			{
				// These go through the MethodInfo overload, which applies the static and attribute
				// checks again.
				AddConsoleCommands(type.GetMethods(statics));

				foreach (PropertyInfo property in type.GetProperties(statics))
				{
					if (property.GetCustomAttribute<Attributes.ConsoleVariableAttribute>() is { } attribute)
						lock (Console.Variables) Console.Variables.Add(ConsoleCommands.ConsoleVariable.FromProperty(property, attribute));
				}
			}
		}

		/// <summary>
		/// Adds all methods decorated with attribute in each defined type in the calling assembly to the game console.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddConsoleCommands()
		{
			// NoInlining on this method keeps its own frame, so GetCallingAssembly returns the
			// plugin that called it and not a caller further up. If any type fails to load,
			// GetTypes throws and nothing from the assembly is added.
			AddConsoleCommands(Assembly.GetCallingAssembly().GetTypes());
		}

		/// <summary>
		/// Writes a message to the log with trivial log level.
		/// </summary>
		/// <param name="text">The message to write.</param>
		public static void LogTrivial(string text)
		{
			// Every level writes through the same Log call, and the level is not recorded in the
			// line.
			Log(text);
		}

		/// <summary>
		/// Writes a message to the log with verbose log level.
		/// </summary>
		/// <param name="text">The message to write.</param>
		public static void LogVerbose(string text)
		{
			Log(text);
		}

		/// <summary>
		/// Writes a message to the log with very verbose log level.
		/// </summary>
		/// <param name="text">The message to write.</param>
		public static void LogVeryVerbose(string text)
		{
			Log(text);
		}

		/// <summary>
		/// Writes a message to the log with extremely verbose log level.
		/// </summary>
		/// <param name="text">The message to write.</param>
		public static void LogExtremelyVerbose(string text)
		{
			Log(text);
		}

		/// <summary>
		/// Writes a message to the log with trivial log level in debug builds only.
		/// </summary>
		/// <param name="text">The message to write.</param>
		[Conditional("DEBUG")]
		public static void LogTrivialDebug(string text)
		{
			// Because of Conditional("DEBUG"), calls to this are dropped from callers compiled
			// without DEBUG; the method itself stays.
			Log(text);
		}

		/// <summary>
		/// Writes a message to the log with verbose log level in debug builds only.
		/// </summary>
		/// <param name="text">The message to write.</param>
		[Conditional("DEBUG")]
		public static void LogVerboseDebug(string text)
		{
			Log(text);
		}

		/// <summary>
		/// Writes a message to the log with very verbose log level in debug builds only.
		/// </summary>
		/// <param name="text">The message to write.</param>
		[Conditional("DEBUG")]
		public static void LogVeryVerboseDebug(string text)
		{
			Log(text);
		}

		/// <summary>
		/// Writes a message to the log with extremely verbose log level in debug builds only.
		/// </summary>
		/// <param name="text">The message to write.</param>
		[Conditional("DEBUG")]
		public static void LogExtremelyVerboseDebug(string text)
		{
			Log(text);
		}

		/// <summary>
		/// Returns the build number of the game.
		/// </summary>
		public static int BuildNumber
		{
			get;
			internal set;
		}

		/// <summary>
		/// Returns a <see cref="T:Rage.Player" /> object that represents the local player.
		/// </summary>
		public static Player LocalPlayer
		{
			get;
			internal set;
		}

		/// <summary>
		/// Returns the current resolution of the game window.
		/// </summary>
		public static Size Resolution
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the number of milliseconds elapsed since the system started.
		/// </summary>
		public static ulong TickCount
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the number of milliseconds elapsed since the current game session started.
		/// </summary>
		[CLSCompliant(false)]
		public static uint GameTime
		{
			get;
			internal set;
		}

		/// <summary>
		/// Returns the gap, in seconds, since the last frame.
		/// </summary>
		public static float FrameTime
		{
			get;
			internal set;
		}

		/// <summary>
		/// Returns the total number of frames that have rendered for the current game session.
		/// </summary>
		[CLSCompliant(false)]
		public static uint FrameCount
		{
			get;
			internal set;
		}

		/// <summary>
		/// Returns the number of frames being rendered per second.
		/// </summary>
		public static float FrameRate
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets or sets the amount of time passing in the game.
		/// </summary>
		public static float TimeScale
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the maximum wanted level from 0 to 5 that can be assigned to a <see cref="T:Rage.Player" /> via Player.WantedLevel.
		/// </summary>
		public static int MaxWantedLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Sets whether police vehicles on the player's radar appear as blips.
		/// </summary>
		public static bool ShowPoliceBlipsOnRadar
		{
			// Plugins can only set this; reading it is internal.
			[param: MarshalAs(UnmanagedType.U1)]
			set;
			internal get;
		}

		/// <summary>
		/// Gets the game's product version.
		/// </summary>
		public static Version ProductVersion
		{
			get;
			internal set;
		}

		/// <summary>
		/// Provides access to game console functions.
		/// </summary>
		public static GameConsole Console
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets whether the screen is currently fading in.
		/// </summary>
		public static bool IsScreenFadingIn
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets whether the screen is currently fading out.
		/// </summary>
		public static bool IsScreenFadingOut
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets whether the screen is currently faded in.
		/// </summary>
		public static bool IsScreenFadedIn
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets whether the screen is currently faded out.
		/// </summary>
		public static bool IsScreenFadedOut
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets or sets whether a mission is currently active.
		/// </summary>
		public static bool IsMissionActive
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// Sets whether the screen will automatically fade out after the <see cref="T:Rage.Player" /> dies.
		/// </summary>
		public static bool FadeScreenOutOnDeath
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// Gets or sets whether or not the player will be automatically re-spawned after being knocked out.
		/// </summary>
		public static bool DisableAutomaticRespawn
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// Gets whether games assets are currently loading.
		/// </summary>
		public static bool IsLoading
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Sets whether plugins will always receive key events even if they are not focused. Use with caution.
		/// </summary>
		public static bool AlwaysReceiveKeyEvents
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		/// <summary>
		/// Gets whether the player is usign a keyboard or a controller.
		/// </summary>
		public static bool IsControllerConnected
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets whether the Control key is currently pressed.
		/// </summary>
		public static bool IsControlKeyDownRightNow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets whether the Shift key is currently pressed.
		/// </summary>
		public static bool IsShiftKeyDownRightNow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets whether the Alt key is currently pressed.
		/// </summary>
		public static bool IsAltKeyDownRightNow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Sets whether the map is revealed on the map.
		/// </summary>
		/// <remarks>
		/// <para>The player is still required to open the map to actually see revealed areas.</para>
		/// <para>Useful for adding your own mission maps.</para>
		/// </remarks>
		public static bool IsFullMapRevealForced
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set;
			internal get;
		}

		/// <summary>
		/// Loads a new texture from an image file.
		/// </summary>
		/// <remarks>
		/// All parameters are case insensitive. Supported formats include: BMP, DDS, DIB, JPG, PNG.
		/// </remarks>
		/// <param name="file">A <see cref="T:System.String" /> containing the image file name.</param>
		public static Texture CreateTextureFromFile(string file)
		{
			// The file path is combined with InstallFolder; an absolute path in file is used as it
			// is. Bitmap throws if the file cannot be read as an image.
			return new Texture(new Bitmap(System.IO.Path.Combine(InstallFolder, file)));
		}

		/// <summary>
		/// Raises <see cref="FrameRender"/> and <see cref="RawFrameRender"/> for this frame; a handler that throws is logged and the others go on.
		/// </summary>
		internal static void RaiseFrameRender()
		{
			// Each event is paired with the Graphics mode it gets: false for FrameRender, true for
			// RawFrameRender.
			foreach (var (handlers, direct) in new[] { (FrameRender, false), (RawFrameRender, true) })
			{
				// Handlers are invoked one by one from a snapshot of the invocation list, so one
				// handler throwing does not skip the rest. A null event gives an empty list.
				foreach (EventHandler<GraphicsEventArgs> handler in handlers?.GetInvocationList() ?? new Delegate[0])
				{
					// Each handler gets its own Graphics and event args, and the sender is always
					// null.
					try { handler(null, new GraphicsEventArgs(new Graphics(direct))); }
					catch (Exception exception) { LogAndNotifyHandled(exception); }
				}
			}
		}

		/// <summary>
		/// Removes the frame render handlers of an assembly.
		/// </summary>
		internal static void RemoveFrameRenderHandlers(Assembly assembly)
		{
			// The invocation list is a snapshot, so unsubscribing inside the loop is allowed. A
			// handler is matched by the assembly that declares its method, so lambdas written in
			// the plugin are removed too.
			foreach (Delegate handler in FrameRender?.GetInvocationList() ?? new Delegate[0])
				if (handler.Method.Module.Assembly == assembly) FrameRender -= (EventHandler<GraphicsEventArgs>)handler;
			foreach (Delegate handler in RawFrameRender?.GetInvocationList() ?? new Delegate[0])
				if (handler.Method.Module.Assembly == assembly) RawFrameRender -= (EventHandler<GraphicsEventArgs>)handler;
		}

		/// <summary>
		/// Reads the fade state from the game's screen.
		/// </summary>
		internal static void UpdateFade()
		{
			// Fade at 0 or below counts as faded in and at 1 or above as faded out. A value
			// between them, such as 0.5, leaves both faded flags false.
			GTA5.Screen screen = Hook.Process.Screen;
			(IsScreenFadingIn, IsScreenFadingOut, IsScreenFadedIn, IsScreenFadedOut) = (screen.IsFadingIn, screen.IsFadingOut, screen.Fade <= 0f, screen.Fade >= 1f);
		}

		private static void Fade(bool toBlack, int ms, bool wait)
		{
			Hook.Process.Screen.StartFade(toBlack, ms);
			// The flags are refreshed right after the fade starts, so a wait condition reads the
			// state of the new fade.
			UpdateFade();
			// Waiting happens only when asked for and only where the current context can sleep.
			// Otherwise this returns as soon as the fade has started.
			if (wait && GameFiber.CanSleepNow) GameFiber.SleepUntil(() => toBlack ? IsScreenFadedOut : IsScreenFadedIn, -1);
		}

		/// <summary>
		/// Gets an array of pointers to all addresses that at least one instruction in the current process that uses the given signature scanning pattern.
		/// </summary>
		/// <param name="pattern">A signature scanning pattern targeting an instruction that uses some address.</param>
		/// <param name="startAddress">A pointer to the start of where the search should begin in the game's code.</param>
		/// <returns>Pointers to all addresses that the specified pattern uses, or <see cref="F:System.IntPtr.Zero" /> if no match is found.</returns>
		public static IntPtr[] FindAllOccurrencesOfPattern(string pattern, IntPtr startAddress)
		{
			var found = new System.Collections.Generic.List<IntPtr>();
			// Each search resumes one byte past the previous match, so overlapping matches are all
			// found. For example, "AA AA" over bytes AA AA AA matches at offsets 0 and 1. No match
			// gives an empty array.
			for (IntPtr next = FindPattern(pattern, startAddress); next != IntPtr.Zero; next = FindPattern(pattern, next + 1))
				found.Add(next);

			return found.ToArray();
		}

		/// <summary>
		/// Gets an array of pointers to all addresses that at least one instruction in the current process that uses the given signature scanning pattern.
		/// </summary>
		/// <param name="pattern">A signature scanning pattern targeting an instruction that uses some address.</param>
		/// <returns>Pointers to all addresses that the specified pattern uses, or <see cref="F:System.IntPtr.Zero" /> if no match is found.</returns>
		public static IntPtr[] FindAllOccurrencesOfPattern(string pattern)
		{
			// The search starts at the beginning of the game's code.
			return FindAllOccurrencesOfPattern(pattern, GTA5.GameData.Code);
		}

		/// <summary>
		/// Gets a pointer to the first address that uses the given signature scanning pattern between the specified address and the end of the executable.
		/// </summary>
		/// <param name="pattern">A signature scanning pattern.</param>
		/// <param name="startAddress">A pointer to the start of where the search should begin in the game's code.</param>
		/// <returns>A pointer to the first address that uses the specified pattern, or <see cref="F:System.IntPtr.Zero" /> if no match is found.</returns>
		/// <exception cref="T:System.FormatException">Thrown if an invalid method signature pattern is specified.</exception>
		public static IntPtr FindPattern(string pattern, IntPtr startAddress)
		{
			// Each byte is two hex digits, or ?? (or ?) for any byte.
			string[] tokens = pattern.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// A wildcard is stored as -1, which can never equal a read byte (0 to 255). For
			// example, "48 8B ?? 05" becomes [0x48, 0x8B, -1, 0x05].
			var bytes = new int[tokens.Length];
			for (int i = 0; i < tokens.Length; i++)
			{
				// Tokens are split on spaces with empty entries dropped, so repeated spaces are
				// accepted. A token must be exactly two hex digits of either case, so "A" or "0A0"
				// throws.
				if (tokens[i] == "?" || tokens[i] == "??") bytes[i] = -1;
				else if (tokens[i].Length == 2 && Uri.IsHexDigit(tokens[i][0]) && Uri.IsHexDigit(tokens[i][1])) bytes[i] = Convert.ToInt32(tokens[i], 16);
				else throw new FormatException($"\"{tokens[i]}\" in the pattern \"{pattern}\" is neither a hex byte nor ??.");
			}

			// An empty or all-space pattern is rejected here, before any memory is read.
			if (bytes.Length == 0) throw new FormatException("The pattern is empty.");
			// The start is clamped to the code start, and end is the last address where the whole
			// pattern still fits. For example, with Code 0x1000, CodeSize 0x100 and a 4-byte
			// pattern, end is 0x10FC and the last byte read is 0x10FF. A start past end skips the
			// loop and gives IntPtr.Zero.
			long start = Math.Max(startAddress.ToInt64(), GTA5.GameData.Code.ToInt64()), end = GTA5.GameData.Code.ToInt64() + GTA5.GameData.CodeSize - bytes.Length;
			for (long address = start; address <= end; address++)
			{
				int matched = 0;
				while (matched < bytes.Length && (bytes[matched] < 0 || Marshal.ReadByte((IntPtr)(address + matched)) == bytes[matched])) matched++;
				if (matched == bytes.Length) return (IntPtr)address;
			}

			return IntPtr.Zero;
		}

		/// <summary>
		/// Gets a pointer to the first address that uses the given signature scanning pattern in the current process.
		/// </summary>
		/// <param name="pattern">A signature scanning pattern.</param>
		/// <returns>A pointer to the first address that uses the specified pattern, or <see cref="F:System.IntPtr.Zero" /> if no match is found.</returns>
		/// <exception cref="T:System.FormatException">Thrown if an invalid method signature pattern is specified.</exception>
		public static IntPtr FindPattern(string pattern)
		{
			return FindPattern(pattern, GTA5.GameData.Code);
		}

		/// <summary>
		/// Allocates memory in global process' heap and returns a pointer to that block to allow reads and writes between.
		/// </summary>
		/// <param name="size">The size of the memory block to allocate in bytes.</param>
		/// <returns>A pointer to the allocated memory, or <see cref="F:System.IntPtr.Zero" /> if the allocation failed.</returns>
		/// <remarks>The operating system might round the specified size up or otherwise adjust the value.</remarks>
		/// <exception cref="T:System.OutOfMemoryException">Thrown when native method fails to allocate specified block of memory of the specified size.</exception>
		public static IntPtr AllocateMemory(long size)
		{
			// AllocHGlobal does not zero the block, and it throws OutOfMemoryException when it
			// cannot allocate.
			return Marshal.AllocHGlobal(new IntPtr(size));
		}

		/// <summary>
		/// Releases allocated block of memory and resets the pointer to that block.
		/// </summary>
		/// <param name="address">The handle to the memory block that is to be freed. The block must have been previously allocated by <see cref="AllocateMemory(long)" />.</param>
		public static void FreeMemory(IntPtr address)
		{
			// The address must come from AllocateMemory; FreeHGlobal does nothing for IntPtr.Zero.
			Marshal.FreeHGlobal(address);
		}

		/// <summary>
		/// Executes the specified code in GTA V main thread using its' own thread local storage (TLS).
		/// </summary>
		/// <param name="action">Actions to execute in GTA V main thread.</param>
		public static void ExecuteWithTls(Action action)
		{
			// With no current fiber, the action runs right away on the calling thread.
			if (GameFiber.Current == null)
			{
				action();
				return;
			}

			bool done = false;
			// The action runs on the hook's side while this fiber sleeps until it is done. The
			// finally block sets done even when the action throws, so the fiber is not left
			// waiting. That exception is not rethrown to this caller.
			Hook.Post(() =>
			{
				try { action(); }
				finally { done = true; }
			});
			GameFiber.SleepUntil(() => done, -1);
		}

		/// <summary>
		/// Gets the memory address of the specified native through the native's name.
		/// </summary>
		/// <param name="name">The name of the native, as a <see cref="T:System.String" />.</param>
		public static IntPtr GetNativeAddress(string name)
		{
			// RunClassConstructor runs NativeFunction's static constructor at most once, and it is
			// done here before NativeInit.Natives is read.
			RuntimeHelpers.RunClassConstructor(typeof(NativeFunction).TypeHandle);
			// The lookup uses the hash of the name, and GetHashKey lowercases its input, so the
			// case of the name does not matter.
			if (NativeInit.Natives.TryGetValue(GetHashKey(name), out GTA5.NativeHandler handler))
				return Marshal.GetFunctionPointerForDelegate(handler);

			return IntPtr.Zero;
		}

		/// <summary>
		/// Gets the hash key of the given string using the game's hashing algorithm.
		/// </summary>
		/// <param name="text">The string containing the text to hash.</param>
		/// <returns>The hash code for the specified value.</returns>
		public static uint GetHashKey(string text)
		{
			uint hash = 0;

			// The text is lowercased first, so "Foo" and "foo" hash the same. Casting to byte
			// keeps only the low 8 bits of each char, so chars above 255 share a value with their
			// low byte.
			foreach (char ch in text.ToLowerInvariant())
			{
				hash += (byte)ch;
				// Arithmetic is unchecked and wraps modulo 2^32. For "a" (97), the first round
				// gives 97 + 97 * 1024 = 99425 before the xor.
				hash += hash << 10;
				hash ^= hash >> 6;
			}

			// These finishing shifts run once after the loop, mixing the bits of the last
			// characters further.
			hash += hash << 3;
			hash ^= hash >> 11;
			hash += hash << 15;
			return hash;
		}

		/// <summary>
		/// Gets the text assigned to the specified ID key by the game's text database.
		/// </summary>
		/// <param name="localizationStringId">The text string ID to get the text of.</param>
		/// <returns>The assigned string value if found; otherwise, an empty string.</returns>
		public static string GetLocalizedString(string localizationStringId)
		{
			return GTA5.GameData.TextLabels.TryGetValue(localizationStringId, out string text) ? text : string.Empty;
		}

		/// <summary>
		/// Returns true if the specified controller button is currently down, and was not reported as down on the previous frame.
		/// </summary>
		/// <param name="controllerButton">The controller button to check.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsControllerButtonDown(ControllerButtons controllerButton)
		{
			// The button counts only on its first frame down: down in the current snapshot and up
			// in the previous one.
			return (Hook.ControllerButtonsDown & controllerButton) != 0 && (Hook.ControllerButtonsDownBefore & controllerButton) == 0;
		}

		/// <summary>
		/// Returns true if the specified controller button is currently down.
		/// </summary>
		/// <param name="controllerButton">The controller button to check.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsControllerButtonDownRightNow(ControllerButtons controllerButton)
		{
			// This reads the live input state, and it is false whenever no controller is
			// connected.
			return Hook.Process.Input.IsControllerConnected && (Hook.Process.Input.ControllerButtonsDown & (int)controllerButton) != 0;
		}

		/// <summary>
		/// Returns true if the specified key is currently down, and was not reported as down on the previous frame.
		/// </summary>
		/// <param name="key">The key to check.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsKeyDown(Keys key)
		{
			// This compares the hook's current and previous key snapshots, so repeated calls give
			// the same answer until the snapshots change.
			if (Hook.KeysDown.Contains(key) && !Hook.KeysDownBefore.Contains(key)) return true;
			return false;
		}

		/// <summary>
		/// Returns true if the specified key is currently down.
		/// </summary>
		/// <param name="key">The key to check.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsKeyDownRightNow(Keys key)
		{
			// This reads the keys that are down at the moment of the call, not a snapshot.
			if (Array.IndexOf(Hook.Process.Input.GetKeysDown(), key) >= 0) return true;
			return false;
		}

		/// <summary>
		/// Returns the current state of keyboard.
		/// </summary>
		public static KeyboardState GetKeyboardState()
		{
			return new KeyboardState();
		}

		/// <summary>
		/// Returns the current state of mouse.
		/// </summary>
		public static MouseState GetMouseState()
		{
			GTA5.Input input = Hook.Process.Input;
			return new MouseState(input.MousePosition.X, input.MousePosition.Y, (input.MouseButtonsDown & MouseButtons.Left) != 0, (input.MouseButtonsDown & MouseButtons.Right) != 0, (input.MouseButtonsDown & MouseButtons.Middle) != 0, Hook.MouseWheelDelta);
		}

		/// <summary>
		/// Gets the state of mouse wheel scroll during current frame.
		/// </summary>
		/// <remarks>
		/// This is typically -1, +1 (or +120, -120 in alternate units), but may vary depending on game's settings.
		/// </remarks>
		public static int GetMouseWheelDelta()
		{
			return Hook.MouseWheelDelta;
		}

		/// <summary>
		/// Handles the player's re-spawn with the default settings.
		/// </summary>
		/// <remarks>
		/// Once the player has fully respawned, you must remove the lose weapons flag or the player will lose all their weapons the next time they get wasted. In addition, the player must be faded in to play, and function <see cref="M:Rage.Game.FadeScreenIn(System.Int32)" /> should be used for this.
		/// </remarks>
		public static void HandleRespawn()
		{
			// The spawn point holds X, Y and Z at indexes 0 to 2 and the heading at index 3.
			float[] spawn = Hook.Process.SpawnPoint;
			LocalPlayer.Character.Position = new Vector3(spawn[0], spawn[1], spawn[2]);
			LocalPlayer.Character.Heading = spawn[3];
			LocalPlayer.Character.Resurrect();
		}

		/// <summary>
		/// Displays a help text message in the GXT.
		/// </summary>
		/// <param name="text">The message to display. It should be assigned as a GXT entry.</param>
		/// <param name="duration">The time (in milliseconds) before the message disappears.</param>
		public static void DisplayHelp(string text, int duration)
		{
			Hook.Process.Screen.ShowHelp(text, duration);
		}

		/// <summary>
		/// Displays a help text message in the GXT with the option to display forever.
		/// </summary>
		/// <param name="text">The message to display. It should be assigned as a GXT entry.</param>
		/// <param name="forever">Will diaplay the message until <see cref="M:Rage.Game.HideHelp" /> has been called.</param>
		public static void DisplayHelp(string text, [MarshalAs(UnmanagedType.U1)] bool forever)
		{
			// Forever passes -1 as the duration; otherwise the message stays for 5000 ms.
			Hook.Process.Screen.ShowHelp(text, forever ? -1 : 5000);
		}

		/// <summary>
		/// Displays a help text message in the GXT.
		/// </summary>
		/// <param name="text">The message to display. It should be assigned as a GXT entry.</param>
		public static void DisplayHelp(string text)
		{
			DisplayHelp(text, false);
		}

		/// <summary>
		/// Hides the help text message and removes it from display.
		/// </summary>
		public static void HideHelp()
		{
			Hook.Process.Screen.HideHelp();
		}

		/// <summary>
		/// Displays a help message in the GXT for a set amount of time.
		/// </summary>
		/// <param name="text">The message to display. It should be assigned as a GXT entry.</param>
		/// <param name="duration">The time (in milliseconds) before the message disappears.</param>
		public static void DisplaySubtitle(string text, int duration)
		{
			Hook.Process.Screen.ShowSubtitle(text, duration);
		}

		/// <summary>
		/// Displays a help message in the GXT.
		/// </summary>
		/// <param name="text">The message to display. It should be assigned as a GXT entry.</param>
		public static void DisplaySubtitle(string text)
		{
			// The default subtitle duration is 2500 ms.
			DisplaySubtitle(text, 2500);
		}

		/// <summary>
		/// Displays a GXT text message with a non-interactive Talk icon, with a Title, and Subtitle.
		/// </summary>
		/// <param name="textureDictionaryName">A <see cref="T:System.String" /> name of the texture dictionary.</param>
		/// <param name="textureName">A <see cref="T:System.String" /> name of the texture.</param>
		/// <param name="title">A <see cref="T:System.String" /> with the title.</param>
		/// <param name="subtitle">A <see cref="T:System.String" /> with the subtitle.</param>
		/// <param name="text">The message to display. It should be assigned as a GXT entry.</param>
		/// <returns>The notification handle as a <see cref="T:System.UInt32" />.</returns>
		/// <remarks>
		/// 		<para>The usage of this function is identical to the ThefeedPostMessagetextAdvanced scaleform function.</para>
		/// 		<para>A set of notification textures can be found in the notifications.ytd texture dictionary.</para>
		/// 	</remarks>
		public static uint DisplayNotification(string textureDictionaryName, string textureName, string title, string subtitle, string text)
		{
			return Hook.Process.Screen.AddNotification(title, subtitle, text);
		}

		/// <summary>
		/// Displays a simple GXT text message.
		/// </summary>
		/// <param name="text">The message to display. It should be assigned as a GXT entry.</param>
		/// <returns>The notification handle as a <see cref="T:System.UInt32" />.</returns>
		public static uint DisplayNotification(string text)
		{
			// Null title and subtitle give a plain text notification.
			return Hook.Process.Screen.AddNotification(null, null, text);
		}

		/// <summary>
		/// Removes a notification by its handle.
		/// </summary>
		/// <param name="handle">The notification handle as a <see cref="T:System.UInt32" />.</param>
		public static void RemoveNotification(uint handle)
		{
			Hook.Process.Screen.RemoveNotification(handle);
		}

		/// <summary>
		/// Gets an array containing the names of all scripts which are currently executing.
		/// </summary>
		/// <returns><see cref="T:System.String" /> array containing the names of all scripts which are currently executing.</returns>
		public static string[] GetRunningScripts()
		{
			// The list is locked only while it is copied, so the returned array is a snapshot that
			// later changes do not affect.
			lock (GTA5.GameData.RunningScripts) return GTA5.GameData.RunningScripts.ConvertAll(thread => thread.Value).ToArray();
		}

		/// <summary>
		/// Starts a new script which starts executing immediately.
		/// </summary>
		/// <param name="name">A <see cref="T:System.String" /> with the name of the script.</param>
		/// <param name="stackSize">A <see cref="T:System.Int32" /> with the new script's stack size.</param>
		/// <returns>The handle of the new script as a <see cref="T:System.UInt32" /> or 0 if the new script could not be launched.</returns>
		public static uint StartNewScript(string name, int stackSize)
		{
			// A stack size of zero or less returns 0 without starting anything.
			if (stackSize > 0) return GTA5.GameData.StartScript(name);
			return 0u;
		}

		/// <summary>
		/// Starts a new script which starts executing immediately.
		/// </summary>
		/// <param name="name">A <see cref="T:System.String" /> with the name of the script.</param>
		/// <returns>The handle of the new script as a <see cref="T:System.UInt32" /> or 0 if the new script could not be launched.</returns>
		public static uint StartNewScript(string name)
		{
			return StartNewScript(name, 1024);
		}

		/// <summary>
		/// Aborts all scripts with the given name.
		/// </summary>
		/// <param name="name">A <see cref="T:System.String" /> with the name of the script.</param>
		public static void TerminateAllScriptsWithName(string name)
		{
			// Names match ordinally and ignore case, and every matching entry is removed.
			lock (GTA5.GameData.RunningScripts) GTA5.GameData.RunningScripts.RemoveAll(thread => string.Equals(thread.Value, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Aborts all scripts except some.
		/// </summary>
		/// <param name="exceptions">A <see cref="T:System.String" /> array with one or many exceptions.</param>
		public static void TerminateAllScripts(params string[] exceptions)
		{
			// A null exceptions array counts as empty, so every script is removed. Names match
			// ordinally and ignore case.
			lock (GTA5.GameData.RunningScripts) GTA5.GameData.RunningScripts.RemoveAll(thread => !Array.Exists(exceptions ?? new string[0], name => string.Equals(thread.Value, name, StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// Gets the address of a global script variable by its index.
		/// </summary>
		/// <param name="globalId">A <see cref="T:System.Int32" /> of the global variable.</param>
		/// <returns>The address as an <see cref="T:System.IntPtr" /> or <see cref="F:System.IntPtr.Zero" /> on errors.</returns>
		public static IntPtr GetScriptGlobalVariableAddress(int globalId)
		{
			// Each global takes 8 bytes, so globalId 3 is Globals + 24. An index outside 0 to
			// GlobalCount - 1 gives IntPtr.Zero.
			if (globalId >= 0 && globalId < GTA5.GameData.GlobalCount) return GTA5.GameData.Globals + globalId * 8;
			return IntPtr.Zero;
		}

		/// <summary>
		/// Runs the user defined main method in the current plugin.
		/// </summary>
		public static void ReloadActivePlugin()
		{
			PluginDomainLoader.ActOnActivePlugin(plugin => PluginDomainLoader.Reload(plugin));
		}

		/// <summary>
		/// Stops all threads (if any) and unloads the current plugin from the game.
		/// </summary>
		public static void UnloadActivePlugin()
		{
			PluginDomainLoader.ActOnActivePlugin(plugin => PluginDomainLoader.Unload(plugin, true));
		}

		/// <summary>
		/// Stop all threads (if any) of the current plugin but leave it in the game.
		/// </summary>
		/// <remarks>Useful when the current plugin shall be deleted through the file system, which would only be possible after <see cref="M:Rage.Game.UnloadActivePlugin" />.</remarks>
		public static void TerminateActivePlugin()
		{
			PluginDomainLoader.ActOnActivePlugin(PluginDomainLoader.Terminate);
		}

		/// <summary>
		/// Gets the current progress of the player with respect to the specified achievement.
		/// </summary>
		/// <param name="achievement">An element of the <see cref="T:Rage.Achievement" /> enumeration, identifying which achievement local the player has progression data on.</param>
		/// <returns>The achievement progress as a <see cref="T:System.Int32" />.</returns>
		public static int GetAchievementProgress(Achievement achievement)
		{
			// An achievement with no recorded progress reports 0.
			if (GTA5.GameData.AchievementProgress.TryGetValue((int)achievement, out int progress)) return progress;
			return 0;
		}

		/// <summary>
		/// Gets whether the player has passed the specified achievement.
		/// </summary>
		/// <param name="achievement">An element of the <see cref="T:Rage.Achievement" /> enumeration, identifying which achievement local the player has progression data on.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool HasAchievementBeenPassed(Achievement achievement)
		{
			// An achievement counts as passed from progress 100 upward; one with no recorded
			// progress counts as not passed.
			if (GTA5.GameData.AchievementProgress.TryGetValue((int)achievement, out int progress)) return progress >= 100;
			return false;
		}

		/// <summary>
		/// Sets the relationship between groups to one of the following options:
		/// 	<para><see cref="F:Rage.Relationship.Neutral" />,</para>
		/// 	<para><see cref="F:Rage.Relationship.Companion" />,</para>
		/// 	<para><see cref="F:Rage.Relationship.Respect" />,</para>
		/// 	<para><see cref="F:Rage.Relationship.Like" />,</para>
		/// 	<para><see cref="F:Rage.Relationship.Dislike" />,</para>
		/// 	or <see cref="F:Rage.Relationship.Hate" /></summary>
		/// <param name="sourceGroup">The <see cref="T:Rage.RelationshipGroup" /> to change.</param>
		/// <param name="targetGroup">The <see cref="T:Rage.RelationshipGroup" /> to configure the source's relationship towards.</param>
		/// <param name="relationship">The new <see cref="T:Rage.Relationship" /> to set.</param>
		public static void SetRelationshipBetweenRelationshipGroups(RelationshipGroup sourceGroup, RelationshipGroup targetGroup, Relationship relationship)
		{
			// The key is the ordered (source, target) pair, so setting A toward B leaves B toward
			// A unchanged.
			lock (GTA5.GameData.Relationships) GTA5.GameData.Relationships[(sourceGroup.Hash, targetGroup.Hash)] = (int)relationship;
		}

		/// <summary>
		/// Fades in the screen.
		/// </summary>
		/// <param name="ms">The amount of milliseconds to fade.</param>
		/// <param name="wait">If the script should wait while fading.</param>
		public static void FadeScreenIn(int ms, [MarshalAs(UnmanagedType.U1)] bool wait)
		{
			Fade(false, ms, wait);
		}

		/// <summary>
		/// Fades in the screen without waiting for the process to complete.
		/// </summary>
		/// <param name="ms">The amount of milliseconds to fade.</param>
		public static void FadeScreenIn(int ms)
		{
			Fade(false, ms, false);
		}

		/// <summary>
		/// Fades the screen out.
		/// </summary>
		/// <param name="ms">The amount of milliseconds to fade.</param>
		/// <param name="wait">If the script should wait while fading.</param>
		public static void FadeScreenOut(int ms, [MarshalAs(UnmanagedType.U1)] bool wait)
		{
			Fade(true, ms, wait);
		}

		/// <summary>
		/// Fades out the screen without waiting for the process to complete.
		/// </summary>
		/// <param name="ms">The amount of milliseconds to fade.</param>
		public static void FadeScreenOut(int ms)
		{
			Fade(true, ms, false);
		}

		/// <summary>
		/// Locks the current minimap angle.
		/// </summary>
		/// <param name="angle">The angle to lock.</param>
		public static void LockMinimapAngle(int angle)
		{
			Hook.Process.Screen.MinimapAngle = angle;
		}

		/// <summary>
		/// Unlocks the minimap angle.
		/// </summary>
		public static void UnlockMinimapAngle()
		{
			// Setting null removes the lock.
			Hook.Process.Screen.MinimapAngle = null;
		}

		/// <summary>
		/// Sets the map world position to these inputs, but only if minimap is locked.
		/// </summary>
		/// <param name="x">The world X position to display the minimap at.</param>
		/// <param name="y">The world Y position to display the minimap at.</param>
		public static void LockMinimapPosition(float x, float y)
		{
			Hook.Process.Screen.MinimapPosition = new PointF(x, y);
		}

		/// <summary>
		/// Sets the map world position to this input, but only if minimap is locked.
		/// </summary>
		/// <param name="position">The world position to display the minimap at.</param>
		public static void LockMinimapPosition(Vector2 position)
		{
			LockMinimapPosition(position.X, position.Y);
		}

		/// <summary>
		/// Sets the map world position to this input, but only if minimap is locked.
		/// </summary>
		/// <param name="position">The world position to display the minimap at.</param>
		public static void LockMinimapPosition(Vector3 position)
		{
			LockMinimapPosition(position.X, position.Y);
		}

		/// <summary>
		/// Unlocks the minimap position, allowing it to render normally.
		/// </summary>
		public static void UnlockMinimapPosition()
		{
			// Setting null removes the position lock.
			Hook.Process.Screen.MinimapPosition = null;
		}

		/// <summary>
		/// Sets the zoom level of the minimap during the current frame to the specified zoom level.
		/// </summary>
		/// <param name="zoomLevel">The zoom level of the minimap, must be between 1.0f (vehicle map zoom level, equiv. to pressing DPAD up) and 1150.0f (equiv. to pressing DPAD down).</param>
		/// <remarks>The minimap will immediately render at the final zoom level the same frame it is called, rather than zooming out smoothly.</remarks>
		public static void SetRadarZoomLevelThisFrame(float zoomLevel)
		{
			Hook.Process.Screen.RadarZoomLevel = zoomLevel;
		}

		/// <summary>
		/// Gets whether the game control with the specified index is pressed.
		/// </summary>
		/// <param name="index">The control context index of the control to determine if pressed.</param>
		/// <param name="control">The game control of the control to determine if pressed.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsControlPressed(int index, GameControl control)
		{
			if (Hook.IsControlDown(control, false)) return true;
			return false;
		}

		/// <summary>
		/// Gets whether the game control with the specified index is just pressed and changed states this frame (on + off -> on).
		/// </summary>
		/// <param name="index">The control context index of the control to determine if just pressed and changed states this frame.</param>
		/// <param name="control">The game control of the control to determine if just pressed and changed states this frame.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsControlJustPressed(int index, GameControl control)
		{
			// Just pressed means the control is down now and its mapped key was absent from the
			// previous key snapshot.
			if (Hook.IsControlDown(control, false) && !Hook.KeysDownBefore.Contains(GTA5.Input.ControlKeys[(int)control])) return true;
			return false;
		}

		/// <summary>
		/// Gets whether the game control with the specified index is just release and changed states this frame (on + on -> off).
		/// </summary>
		/// <param name="index">The control context index of the control to determine if just released.</param>
		/// <param name="control">The game control of the control to determine if just released.</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsControlJustReleased(int index, GameControl control)
		{
			// Just released requires the mapped key to be absent from the current key snapshot.
			if (Hook.IsControlDown(control, true) && !Hook.KeysDown.Contains(GTA5.Input.ControlKeys[(int)control])) return true;
			return false;
		}

		/// <summary>
		/// Disables or enables the input for the specified individual game action.
		/// </summary>
		/// <param name="index">The control context index of the control to disable or enable.</param>
		/// <param name="control">The game control of the control to disable or enable.</param>
		/// <param name="disable">"true" to disable the specified game action, "false" to enable the game action.</param>
		public static void DisableControlAction(int index, GameControl control, [MarshalAs(UnmanagedType.U1)] bool disable)
		{
			// The disabled set is shared, so it is locked while it changes.
			lock (Hook.DisabledControls)
			{
				if (disable) Hook.DisabledControls.Add(control);
				else Hook.DisabledControls.Remove(control);
			}
		}

		/// <summary>
		/// Gets the text from the clipboard.
		/// </summary>
		public static string GetClipboardText()
		{
			string text = null;
			// Windows Forms' Clipboard throws on a thread that is not STA, so the call runs on its
			// own STA thread. GetText returns an empty string when the clipboard has no text.
			RunOnStaThread(() => text = Clipboard.GetText());
			// Any exception from the clipboard reaches the caller through RunOnStaThread.
			return text;
		}

		/// <summary>
		/// Runs an action on a new single-threaded apartment thread, as Windows Forms' clipboard needs, and waits for it.
		/// </summary>
		private static void RunOnStaThread(Action action)
		{
			// What the action throws reaches the caller, who can catch it.
			Exception thrown = null;
			// The exception is caught on the new thread, because an unhandled exception on a
			// thread ends the process.
			var thread = new System.Threading.Thread(() => { try { action(); } catch (Exception exception) { thrown = exception; } });
			// The apartment state must be set before Start; setting it afterwards throws.
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.Start();
			thread.Join();
			// ExceptionDispatchInfo rethrows on the caller's thread and keeps the original stack
			// trace.
			if (thrown != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(thrown).Throw();
		}

		/// <summary>
		/// Sets the text in the clipboard.
		/// </summary>
		/// <param name="text">The text to set in the clipboard.</param>
		public static void SetClipboardText(string text)
		{
			RunOnStaThread(() => Clipboard.SetText(text));
		}
	}
}
