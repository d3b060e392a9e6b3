namespace Rage
{
	using System;
	using System.Threading;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Represents a lightweight thread of execution in a game.
	/// </summary>
	[System.Serializable]
	public class GameFiber
	{
		/// <summary>
		/// This list holds fibers that have started and not ended, in start order, which is the
		/// order ResumeAll resumes them.
		/// </summary>
		private static readonly System.Collections.Generic.List<GameFiber> Fibers = new System.Collections.Generic.List<GameFiber>();

		/// <summary>
		/// Each fiber's thread sets this to its fiber. It stays null on every other thread, so
		/// CanSleepNow is false there.
		/// </summary>
		[ThreadStatic]
		private static GameFiber _Current;

		private readonly ThreadStart _Start;
		/// <summary>
		/// Both semaphores start at zero and form a handshake: the game thread releases _Resume and
		/// waits on _Yielded, the fiber the reverse. So only one of them runs at a time.
		/// </summary>
		private readonly SemaphoreSlim _Resume = new SemaphoreSlim(0);
		private readonly SemaphoreSlim _Yielded = new SemaphoreSlim(0);
		private Thread _Thread;
		/// <summary>
		/// _WakeTime is measured on Game.GameTime and is checked only while IsSleeping is set.
		/// </summary>
		private uint _WakeTime;
		private bool _AbortRequested;

		/// <summary>
		/// Creates a new instance of the <see cref="GameFiber"/> class.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that represents the method to be executed.</param>
		/// <param name="name">A <see cref="string"/> containing the name of the <see cref="GameFiber"/>.</param>
		public GameFiber(ThreadStart start, string name)
		{
			_Start = start ?? throw new ArgumentNullException(nameof(start));
			// Without a name, the fiber takes its start method's name.
			Name = name ?? start.Method.Name;
			// A fiber inherits the plugin of the fiber that created it. It has none when created
			// off a fiber.
			Plugin = _Current?.Plugin;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="GameFiber"/> class.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that represents the method to be executed.</param>
		public GameFiber(ThreadStart start) : this(start, null)
		{
		}

		#region Properties
		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether or not the current <see cref="GameFiber"/> can sleep.
		/// </summary>
		public static bool CanSleepNow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get => _Current != null;
		}

		/// <summary>
		/// Gets the <see cref="GameFiber"/> that is running on the current thread, if any.
		/// </summary>
		internal static GameFiber Current => _Current;

		/// <summary>
		/// Gets the plugin that this fiber runs for: the one whose fiber started it.
		/// </summary>
		internal Plugin Plugin { get; set; }

		/// <summary>
		/// Gets a <see cref="string"/> containing the name of the <see cref="GameFiber"/>.
		/// </summary>
		public string Name
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether the current <see cref="GameFiber"/> is the entry <see cref="GameFiber"/>.
		/// </summary>
		public bool IsEntryFiber
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether the current <see cref="GameFiber"/> is sleeping or hibernating.
		/// </summary>
		public bool IsSleeping
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		///<summary>
		/// Gets a <see cref="System.Boolean"/> indicating whether or not this <see cref="GameFiber"/> is in hibernate mode.
		///</summary>
		public bool IsHibernating
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}

		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether or not this <see cref="GameFiber"/> is running.
		/// </summary>
		public bool IsAlive
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			internal set;
		}
		#endregion
		/// <summary>
		/// Starts this <see cref="GameFiber"/>
		/// </summary>
		public void Start()
		{
			// The fiber is listed before its thread exists, so ResumeAll can find it. The thread
			// then blocks in Run until its first resume.
			lock (Fibers) Fibers.Add(this);
			IsAlive = true;
			// A background thread does not keep the process alive.
			_Thread = new Thread(Run) { IsBackground = true, Name = Name };
			_Thread.Start();
		}

		private void Run()
		{
			_Current = this;
			// Nothing runs on Start; the body first runs when the game thread resumes the fiber.
			_Resume.Wait();

			try
			{
				// A fiber aborted before its first resume never runs its body.
				if (!_AbortRequested) _Start();
			}
			catch (ThreadAbortException)
			{
				// Abort ends the fiber through a thread abort. Resetting it lets the thread finish
				// Run normally instead of re-raising the abort.
				Thread.ResetAbort();
			}
			catch (Exception exception)
			{
				// Other exceptions are logged with the fiber and plugin name rather than taking
				// the thread down.
				Game.LogTrivial($"Unhandled exception in fiber \"{Name}\"{(Plugin == null ? "" : $" of plugin \"{Plugin.Name}\"")}: {exception}");
			}
			finally
			{
				IsAlive = false;
				lock (Fibers) Fibers.Remove(this);
				// This release frees the game thread waiting in Resume or Abort once the fiber
				// ends.
				_Yielded.Release();
			}
		}

		/// <summary>
		/// Runs this fiber until it yields, sleeps or ends; only the game thread calls it.
		/// </summary>
		private void Resume()
		{
			_Resume.Release();
			_Yielded.Wait();
		}

		/// <summary>
		/// Gives control back to the game thread until the game thread resumes this fiber.
		/// </summary>
		private void YieldToGame()
		{
			_Yielded.Release();
			_Resume.Wait();
			// The abort flag is checked only after the game thread hands control back, so an abort
			// lands where the fiber yielded.
			if (_AbortRequested) Thread.CurrentThread.Abort();
		}

		/// <summary>
		/// Resumes, in the order they started, the fibers that are due; called by the game thread once a frame.
		/// </summary>
		internal static void ResumeAll()
		{
			GameFiber[] fibers;
			// ResumeAll works on a snapshot, so fibers started during this pass first run next
			// frame. Fibers ending mid-pass do not disturb the loop.
			lock (Fibers) fibers = Fibers.ToArray();

			foreach (GameFiber fiber in fibers)
			{
				// Hibernating fibers wait for Wake. Sleeping ones wait until GameTime reaches
				// _WakeTime.
				if (!fiber.IsAlive || fiber.IsHibernating || (fiber.IsSleeping && Game.GameTime < fiber._WakeTime)) continue;
				// While paused, only fibers whose plugin asks to tick in the pause menu run.
				// Fibers without a plugin stay still.
				if (Game.IsPaused && !(fiber.Plugin?.Attribute.ShouldTickInPauseMenu ?? false)) continue;

				fiber.IsSleeping = false;
				// This blocks the game thread until the fiber yields, sleeps or ends.
				fiber.Resume();
			}
		}

		/// <summary>
		/// Gets the fibers that run for a plugin.
		/// </summary>
		internal static GameFiber[] GetFibers(Plugin plugin)
		{
			lock (Fibers) return Fibers.FindAll(fiber => fiber.Plugin == plugin).ToArray();
		}

		/// <summary>
		/// Aborts this <see cref="GameFiber"/>
		/// </summary>
		public void Abort()
		{
			if (!IsAlive) return;
			_AbortRequested = true;
			// Aborting itself throws immediately on this thread, and Run catches it.
			if (this == _Current) Thread.CurrentThread.Abort();
			if (_Thread == null) return;

			// The waiting fiber is woken so it sees _AbortRequested: it skips its body in Run or
			// aborts itself in YieldToGame. The wait returns when Run's finally releases _Yielded.
			_Resume.Release();
			_Yielded.Wait();
		}

		#region Static methods

		/// <summary>
		/// Executes the specified <see cref="ThreadStart"/> delegate for the specified duration.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="duration">The <see cref="System.Int32"/> representation of the duration in milliseconds to run the thread.</param>
		public static void ExecuteFor(ThreadStart start, int duration) => new GameFiberExecuteHelper(start, duration, null).Execute();

		/// <summary>
		/// Executes the specified <see cref="ThreadStart"/> while the specified condition is true.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="condition">A delegate that determines whether execution continues.</param>
		public static void ExecuteWhile(ThreadStart start, System.Func<bool> condition) => new GameFiberExecuteHelper(start, 0, condition).Execute();

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/> delegate and runs it for the specified duration.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="name">The <see cref="System.String"/> containing the name of the <see cref="GameFiber"/>.</param>
		/// <param name="duration">The <see cref="System.Int32"/> representation of the duration in milliseconds to run the thread.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static GameFiber ExecuteNewFor(ThreadStart start, string name, int duration) => StartNew(new GameFiberExecuteHelper(start, duration, null).Execute, name ?? start.Method.Name);

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/> delegate and runs it for the specified duration.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="duration">The <see cref="System.Int32"/> representation of the duration in milliseconds to run the thread.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static GameFiber ExecuteNewFor(ThreadStart start, int duration) => ExecuteNewFor(start, null, duration);

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/>.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="name">The <see cref="System.String"/> containing the name of the <see cref="GameFiber"/>.</param>
		/// <param name="condition">A delegate that determines whether execution continues.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static GameFiber ExecuteNewWhile(ThreadStart start, string name, System.Func<bool> condition) => StartNew(new GameFiberExecuteHelper(start, 0, condition).Execute, name ?? start.Method.Name);

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/>.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="condition">A delegate that determines whether execution continues.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static GameFiber ExecuteNewWhile(ThreadStart start, System.Func<bool> condition) => ExecuteNewWhile(start, null, condition);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> until the specified <see cref="condition"/> is met or the specified <see cref="timeOut"/> duration exceeds.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely until the condition is met.</param>
		public static void SleepUntil(System.Func<bool> condition, int timeOut)
		{
			// GameTime is unsigned, so the difference is still the elapsed time across a wrap.
			// timeOut is compared with that difference directly, and a negative timeOut never
			// times out. The condition is checked once per resumed frame.
			uint start = Game.GameTime;
			while (!condition() && (timeOut < 0 || Game.GameTime - start < timeOut)) Yield();
		}

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> while the specified <see cref="condition"/> is true or until the specified <see cref="timeOut"/> duration exceeds.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely until the condition is met.</param>
		public static void SleepWhile(System.Func<bool> condition, int timeOut) => SleepUntil(() => !condition(), timeOut);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> until the specified <see cref="condition"/> is met or the specified <see cref="timeOut"/> duration exceeds.  This method differs from <see cref="Sleep"/> in that it does not exit until the condition is met, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely until the condition is met.</param>
		public static void WaitUntil(System.Func<bool> condition, int timeOut)
		{
			// The game's clock stands still while the frame waits here, so the wait is measured by a clock of its own.
			var waited = System.Diagnostics.Stopwatch.StartNew();
			while (!condition() && (timeOut < 0 || waited.ElapsedMilliseconds < timeOut)) Thread.Sleep(1);
		}

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> until the specified <see cref="condition"/> is met.  This method differs from <see cref="Sleep"/> in that it does not exit until the condition is met, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		public static void WaitUntil(System.Func<bool> condition) => WaitUntil(condition, -1);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> while the specified <see cref="condition"/> is true or until the specified <see cref="timeOut"/> duration exceeds.  This method differs from <see cref="Sleep"/> in that it does not exit while the condition is true, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely while the condition is true.</param>
		public static void WaitWhile(System.Func<bool> condition, int timeOut) => WaitUntil(() => !condition(), timeOut);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> while the specified <see cref="condition"/> is true.  This method differs from <see cref="Sleep"/> in that it does not exit while the condition is true, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		public static void WaitWhile(System.Func<bool> condition) => WaitUntil(() => !condition(), -1);

		/// <summary>
		/// Starts a new named instance of a <see cref="GameFiber"/>
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate containing the method to run.</param>
		/// <param name="name">The <see cref="string"/> containing the name of the <see cref="GameFiber"/></param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static GameFiber StartNew(ThreadStart start, string name)
		{
			var fiber = new GameFiber(start, name);
			fiber.Start();
			return fiber;
		}

		/// <summary>
		/// Starts a new named instance of a <see cref="GameFiber"/>
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate containing the method to run.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static GameFiber StartNew(ThreadStart start) => StartNew(start, null);

		/// <summary>
		/// Pauses the current <see cref="GameFiber"/> indefinitely
		/// </summary>
		public static void Hibernate() => CurrentOrThrow().HibernateThis();

		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to sleep for the specified number of seconds
		/// </summary>
		/// <param name="duration">The number of seconds to sleep</param>
		public static void Sleep(int duration) => CurrentOrThrow().SleepThis(duration);
		
		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to wait for the specified number of seconds.  This method differs from <see cref="Sleep"/> as it does not pause the current <see cref="GameFiber"/>.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		public static void Wait(int duration) => CurrentOrThrow().WaitThis(duration);

		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to give up control
		/// </summary>
		public static void Yield() => Sleep(0);

		/// <summary>
		/// Sleep, Wait, Hibernate and Yield throw InvalidOperationException on any thread that is
		/// not a fiber's.
		/// </summary>
		private static GameFiber CurrentOrThrow() => _Current ?? throw new InvalidOperationException("Only a game fiber can sleep, wait or hibernate; this is not one.");

		#endregion
		
		/// <summary>
		/// Wakes this <see cref="GameFiber"/> from hibernation
		/// </summary>
		 public virtual void Wake() => IsHibernating = false;
		 
		/// <summary>
		/// Pauses the current <see cref="GameFiber"/> indefinitely.
		/// </summary>
		 protected virtual void HibernateThis()
		{
			// The flag is set before yielding, so ResumeAll skips this fiber until Wake clears it.
			IsHibernating = true;
			YieldToGame();
		}

		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to sleep for the specified number of seconds.
		/// </summary>
		 protected virtual void SleepThis(int duration)
		{
			// Negative durations count as 0. For example, at GameTime 1000, Sleep(250) sets 1250,
			// and the fiber is resumed on the first frame at or after 1250. Sleep(0) resumes next
			// frame.
			_WakeTime = Game.GameTime + (uint)Math.Max(0, duration);
			IsSleeping = true;
			YieldToGame();
		}
		 
		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to wait for the specified number of seconds.  This method differs from <see cref="Sleep"/> as it does not pause the current <see cref="GameFiber"/>.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		 protected virtual void WaitThis(int duration) => Thread.Sleep(Math.Max(0, duration));

		/// <summary>
		/// This helper calls start once per frame until the time runs out or the condition turns
		/// false.
		/// </summary>
		internal struct GameFiberExecuteHelper
		{
			private ThreadStart start;
			private int duration;
			private System.Func<bool> condition;

			internal GameFiberExecuteHelper(ThreadStart start, int duration, System.Func<bool> condition)
			{
				this.start = start;
				this.duration = duration;
				this.condition = condition;
			}

			internal void Execute()
			{
				if (condition == null)
				{
					// A negative duration converts to a very large ulong. Unchecked lets the sum
					// wrap rather than throw.
					unchecked
					{
						ulong startTime = Game.TickCount;
						// For example, duration 500 and startTime 10000 keep looping while
						// TickCount is below 10500. start may run zero times if that time has
						// already passed.
						while (Game.TickCount < (ulong)duration + startTime)
						{
							start();
							// Yielding between calls needs a fiber; on any other thread this
							// throws after the first call.
							GameFiber.Sleep(0);
						}
					}
				}
				else
				{
					// The condition is checked before each call, so start never runs if it is
					// false at first.
					while(condition())
					{
						start();
						GameFiber.Sleep(0);
					}
				}
			}
		}
	}
}
