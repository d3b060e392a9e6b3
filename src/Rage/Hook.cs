namespace Rage
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using GTA5;

	/// <summary>
	/// Hooks the game: each frame the game calls the hook, which runs what was posted to the game thread and resumes the fibers.
	/// </summary>
	internal static class Hook
	{
		/// <summary>
		/// Concurrent because Post may be called from any thread. Only OnFrame dequeues.
		/// </summary>
		private static readonly ConcurrentQueue<Action> Posted = new ConcurrentQueue<Action>();

		/// <summary>
		/// Gets the keys down at this frame and at the last one.
		/// </summary>
		internal static HashSet<Keys> KeysDown { get; private set; } = new HashSet<Keys>();

		/// <summary>
		/// Gets the controller buttons down at this frame and at the last one.
		/// </summary>
		internal static ControllerButtons ControllerButtonsDown { get; private set; }

		internal static ControllerButtons ControllerButtonsDownBefore { get; private set; }

		internal static HashSet<Keys> KeysDownBefore { get; private set; } = new HashSet<Keys>();

		/// <summary>
		/// Gets how far the mouse wheel turned since the last frame.
		/// </summary>
		internal static int MouseWheelDelta { get; private set; }

		/// <summary>
		/// Gets the controls disabled for this frame.
		/// </summary>
		internal static HashSet<GameControl> DisabledControls { get; } = new HashSet<GameControl>();

		/// <summary>
		/// Determines whether the key that the game binds to a control is down at this frame or the last one, while the control is not disabled.
		/// </summary>
		internal static bool IsControlDown(GameControl control, bool lastFrame)
		{
			Keys key;
			// Taken under the same lock as the per-frame Clear in UpdateInput.
			lock (DisabledControls)
			{
				// A control with no bound key counts as not down.
				if (DisabledControls.Contains(control) || !Input.ControlKeys.TryGetValue((int)control, out key)) return false;
			}

			return (lastFrame ? KeysDownBefore : KeysDown).Contains(key);
		}

		private static void UpdateInput()
		{
			// A fresh set is built each frame, so last frame's set survives intact as
			// KeysDownBefore.
			KeysDownBefore = KeysDown;
			KeysDown = new HashSet<Keys>(Process.Input.GetKeysDown());
			MouseWheelDelta = Process.Input.TakeMouseWheelDelta();
			Game.IsControllerConnected = Process.Input.IsControllerConnected;
			ControllerButtonsDownBefore = ControllerButtonsDown;
			ControllerButtonsDown = Game.IsControllerConnected ? (ControllerButtons)Process.Input.ControllerButtonsDown : ControllerButtons.None;
			// Disabling a control lasts one frame, so it has to be disabled again every frame.
			lock (DisabledControls) DisabledControls.Clear();

			// The generic key code or either the left or the right one counts.
			Game.IsControlKeyDownRightNow = KeysDown.Overlaps(new[] { Keys.ControlKey, Keys.LControlKey, Keys.RControlKey });
			Game.IsShiftKeyDownRightNow = KeysDown.Overlaps(new[] { Keys.ShiftKey, Keys.LShiftKey, Keys.RShiftKey });
			Game.IsAltKeyDownRightNow = KeysDown.Overlaps(new[] { Keys.Menu, Keys.LMenu, Keys.RMenu });
		}

		/// <summary>
		/// Gets the game that the hook is attached to.
		/// </summary>
		internal static GameProcess Process { get; private set; }

		/// <summary>
		/// Attaches the hook to the game and creates the local player at the game's spawn point.
		/// </summary>
		internal static void Attach(GameProcess process)
		{
			// Process must be set before UpdateClock, which reads and writes through it.
			Process = process;
			Game.BuildNumber = process.BuildNumber;
			Game.ProductVersion = process.ProductVersion;
			Game.Resolution = process.Resolution;
			Game.TimeScale = process.TimeScale;
			Game.MaxWantedLevel = 5;
			Game.Console = new GameConsole();
			// Runs before subscribing to Frame, so Game's clock values are set before the first
			// frame.
			UpdateClock();
			Game.UpdateFade();
			process.Frame += OnFrame;
			process.Respawn += Game.HandleRespawn;

			// The game's cameras follow the entities whose state the hook keeps.
			GTA5.CameraNatives.EntityOffsetPosition = (handle, offset) =>
				Game.EntityPoolProvider.Get(handle) is Entity entity && entity.IsValid() && entity.GetOffsetPosition(new Vector3(offset[0], offset[1], offset[2])) is Vector3 position ? new[] { position.X, position.Y, position.Z } : null;

			// The spawn point needs four values: x, y, z, and a fourth that is passed to the Ped
			// after the position.
			float[] spawn = process.SpawnPoint;
			Game.LocalPlayer = new Player(0) { HasControl = true };
			Game.LocalPlayer.Character = new Ped(process.PlayerModel, new Vector3(spawn[0], spawn[1], spawn[2]), spawn[3]);
		}

		/// <summary>
		/// Runs an action on the game thread at the start of the next frame.
		/// </summary>
		internal static void Post(Action action) => Posted.Enqueue(action);

		private static void UpdateClock()
		{
			Process.TimeScale = Game.TimeScale;
			Process.IsPaused = Game.IsPaused;
			// False while there is no local player or character.
			Process.IsPlayerDead = Game.LocalPlayer?.Character is Ped player && player.Exists() && player.IsDead;
			(Process.IsAutomaticRespawnDisabled, Process.FadeScreenOutOnDeath) = (Game.DisableAutomaticRespawn, Game.FadeScreenOutOnDeath);
			Game.TickCount = Process.TickCount;
			Game.GameTime = Process.GameTime;
			Game.FrameCount = Process.FrameCount;
			Game.FrameTime = Process.FrameTime;
			// FrameRate is the inverse of FrameTime, e.g. 0.02 gives 50. A zero frame time gives 0
			// rather than infinity.
			Game.FrameRate = Process.FrameTime > 0f ? 1f / Process.FrameTime : 0f;
		}

		private static void OnFrame()
		{
			// Clock and input are refreshed first, so posted actions and fibers see this frame's
			// values.
			UpdateClock();
			UpdateInput();

			// Actions posted while the queue drains run in this same frame.
			while (Posted.TryDequeue(out Action action))
			{
				// A failing action is logged and the rest still run.
				try
				{
					action();
				}
				catch (Exception exception)
				{
					Game.LogAndNotifyHandled(exception);
				}
			}

			// Fibers resume after the posted actions and before the fade update and the render
			// event.
			GameFiber.ResumeAll();
			Game.UpdateFade();
			Game.RaiseFrameRender();
		}
	}
}
