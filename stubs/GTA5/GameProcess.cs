// Stands in for the game: its clock and frames, its player's model and spawn point, its respawn of a dead player, and
// its window.
// Each frame the game advances its clock and calls whatever hooked its Frame event; it is not a game:
// no physics, AI or 3D.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace GTA5
{
	public sealed class GameProcess
	{
		private double _GameTime;

		/// <summary>
		/// Raised once a frame, on the game thread, after the clock has advanced.
		/// </summary>
		public event Action Frame;

		public int BuildNumber => 3095;

		public Version ProductVersion => new Version(1, 0, 3095, 0);

		public Size Resolution { get; } = new Size(1280, 720);

		public string PlayerModel => ModelList.PlayerModel;

		/// <summary>
		/// Where the player spawns: X, Y, Z and heading.
		/// </summary>
		public float[] SpawnPoint { get; } = { -75.0f, -818.0f, 0.0f, 160.0f };

		/// <summary>
		/// Milliseconds since this machine started.
		/// </summary>
		public ulong TickCount => (ulong)(Stopwatch.GetTimestamp() * 1000 / Stopwatch.Frequency);

		/// <summary>
		/// Milliseconds of game time since the session started; it stands still while paused and runs at <see cref="TimeScale"/>.
		/// </summary>
		public uint GameTime => (uint)_GameTime;

		public uint FrameCount { get; private set; }

		/// <summary>
		/// Seconds since the last frame.
		/// </summary>
		public float FrameTime { get; private set; }

		public float TimeScale { get; set; } = 1f;

		public bool IsPaused { get; set; }

		/// <summary>
		/// The keyboard and mouse state that the window receives.
		/// </summary>
		public Input Input { get; } = new Input();

		/// <summary>
		/// The screen: this frame's draw calls, the HUD and the fade.
		/// </summary>
		public Screen Screen { get; }

		public GameProcess() => Screen = new Screen(this);

		/// <summary>
		/// The game's respawn: a dead player is respawned through this event <see cref="RespawnDelay"/> milliseconds after dying,
		/// unless the automatic respawn is disabled; the screen fades out on death when asked, and back in after the respawn.
		/// Whoever hooks the game tells it each frame whether the player is dead and how it wants the respawn.
		/// </summary>
		public event Action Respawn;

		public const int RespawnDelay = 3000;

		public bool IsPlayerDead { get; set; }

		public bool IsAutomaticRespawnDisabled { get; set; }

		public bool FadeScreenOutOnDeath { get; set; }

		private uint? _DiedAt;

		private void UpdateRespawn()
		{
			if (!IsPlayerDead)
			{
				_DiedAt = null;
				return;
			}

			if (_DiedAt == null)
			{
				_DiedAt = GameTime;
				if (FadeScreenOutOnDeath) Screen.StartFade(true, 1000);
			}

			if (IsAutomaticRespawnDisabled || GameTime - _DiedAt < RespawnDelay) return;
			(_DiedAt, IsPlayerDead) = (null, false);
			Respawn?.Invoke();
			if (FadeScreenOutOnDeath) Screen.StartFade(false, 1000);
		}

		/// <summary>
		/// Runs one frame that lasted <paramref name="frameTime"/> seconds.
		/// </summary>
		public void RunFrame(float frameTime)
		{
			FrameTime = frameTime;
			FrameCount++;
			if (!IsPaused) _GameTime += frameTime * 1000.0 * TimeScale;
			Screen.BeginFrame();
			UpdateRespawn();
			Frame?.Invoke();
		}

		/// <summary>
		/// Opens the game window and runs a frame every 16 ms on its thread until the window is closed.
		/// </summary>
		public void Run()
		{
			using var window = new Window { Text = "Grand Theft Auto V", ClientSize = Resolution, BackColor = Color.FromArgb(40, 44, 52) };
			window.Paint += (sender, e) => Screen.Paint(e.Graphics);
			using var timer = new Timer { Interval = 16 };
			var clock = Stopwatch.StartNew();

			timer.Tick += (sender, e) =>
			{
				float frameTime = (float)clock.Elapsed.TotalSeconds;
				clock.Restart();
				RunFrame(frameTime);
				window.Invalidate();
			};

			window.FormClosing += (sender, e) => timer.Stop();
			Input.Listen(window);
			timer.Start();
			Application.Run(window);
		}

		private sealed class Window : Form
		{
			public Window()
			{
				DoubleBuffered = true;
			}
		}
	}
}
