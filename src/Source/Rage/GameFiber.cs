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
		/// Creates a new instance of the <see cref="GameFiber"/> class.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that represents the method to be executed.</param>
		/// <param name="name">A <see cref="string"/> containing the name of the <see cref="GameFiber"/>.</param>
		public extern GameFiber(ThreadStart start, string name);

		/// <summary>
		/// Creates a new instance of the <see cref="GameFiber"/> class.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that represents the method to be executed.</param>
		public extern GameFiber(ThreadStart start);

		#region Properties
		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether or not the current <see cref="GameFiber"/> can sleep.
		/// </summary>
		public static extern bool CanSleepNow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		/// <summary>
		/// Gets a <see cref="string"/> containing the name of the <see cref="GameFiber"/>.
		/// </summary>
		public extern string Name
		{
			get;
		}

		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether the current <see cref="GameFiber"/> is the entry <see cref="GameFiber"/>.
		/// </summary>
		public extern bool IsEntryFiber
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether the current <see cref="GameFiber"/> is sleeping or hibernating.
		/// </summary>
		public extern bool IsSleeping
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		///<summary>
		/// Gets a <see cref="System.Boolean"/> indicating whether or not this <see cref="GameFiber"/> is in hibernate mode.
		///</summary>
		public extern bool IsHibernating
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		/// <summary>
		/// Gets a <see cref="bool"/> indicating whether or not this <see cref="GameFiber"/> is running.
		/// </summary>
		public extern bool IsAlive
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}
		#endregion
		/// <summary>
		/// Starts this <see cref="GameFiber"/>
		/// </summary>
		public extern void Start();

		/// <summary>
		/// Aborts this <see cref="GameFiber"/>
		/// </summary>
		public extern void Abort();

		#region Static methods

		/// <summary>
		/// Executes the specified <see cref="ThreadStart"/> delegate for the specified duration.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="duration">The <see cref="System.Int32"/> representation of the duration in milliseconds to run the thread.</param>
		public static extern void ExecuteFor(ThreadStart start, int duration);

		/// <summary>
		/// Executes the specified <see cref="ThreadStart"/> while the specified condition is true.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="condition">A delegate that determines whether execution continues.</param>
		public static extern void ExecuteWhile(ThreadStart start, System.Func<bool> condition);

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/> delegate and runs it for the specified duration.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="name">The <see cref="System.String"/> containing the name of the <see cref="GameFiber"/>.</param>
		/// <param name="duration">The <see cref="System.Int32"/> representation of the duration in milliseconds to run the thread.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static extern GameFiber ExecuteNewFor(ThreadStart start, string name, int duration);

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/> delegate and runs it for the specified duration.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="duration">The <see cref="System.Int32"/> representation of the duration in milliseconds to run the thread.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static extern GameFiber ExecuteNewFor(ThreadStart start, int duration);

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/>.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="name">The <see cref="System.String"/> containing the name of the <see cref="GameFiber"/>.</param>
		/// <param name="condition">A delegate that determines whether execution continues.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static extern GameFiber ExecuteNewWhile(ThreadStart start, string name, System.Func<bool> condition);

		/// <summary>
		/// Creates and starts a new instance of <see cref="GameFiber"/> with the specified <see cref="ThreadStart"/>.
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that identifies the method to be executed.</param>
		/// <param name="condition">A delegate that determines whether execution continues.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static extern GameFiber ExecuteNewWhile(ThreadStart start, System.Func<bool> condition);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> until the specified <see cref="condition"/> is met or the specified <see cref="timeOut"/> duration exceeds.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely until the condition is met.</param>
		public static extern void SleepUntil(System.Func<bool> condition, int timeOut);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> while the specified <see cref="condition"/> is true or until the specified <see cref="timeOut"/> duration exceeds.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely until the condition is met.</param>
		public static extern void SleepWhile(System.Func<bool> condition, int timeOut);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> until the specified <see cref="condition"/> is met or the specified <see cref="timeOut"/> duration exceeds.  This method differs from <see cref="Sleep"/> in that it does not exit until the condition is met, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely until the condition is met.</param>
		public static extern void WaitUntil(System.Func<bool> condition, int timeOut);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> until the specified <see cref="condition"/> is met.  This method differs from <see cref="Sleep"/> in that it does not exit until the condition is met, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		public static extern void WaitUntil(System.Func<bool> condition);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> while the specified <see cref="condition"/> is true or until the specified <see cref="timeOut"/> duration exceeds.  This method differs from <see cref="Sleep"/> in that it does not exit while the condition is true, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		/// <param name="timeOut">The <see cref="System.Int32"/> representation of the duration (in seconds) to exit sleeping.  Specifying -1 for TimeOut will have the thread sleep indefinitely while the condition is true.</param>
		public static extern void WaitWhile(System.Func<bool> condition, int timeOut);

		/// <summary>
		/// Sleeps the current <see cref="Thread"/> while the specified <see cref="condition"/> is true.  This method differs from <see cref="Sleep"/> in that it does not exit while the condition is true, which allows potentially intensive calculations to be performed while waiting.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		/// <param name="condition">The <see cref="System.Func{bool}"/> representation of the condition to evaluate.</param>
		public static extern void WaitWhile(System.Func<bool> condition);

		/// <summary>
		/// Starts a new named instance of a <see cref="GameFiber"/>
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate containing the method to run.</param>
		/// <param name="name">The <see cref="string"/> containing the name of the <see cref="GameFiber"/></param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static extern GameFiber StartNew(ThreadStart start, string name);

		/// <summary>
		/// Starts a new named instance of a <see cref="GameFiber"/>
		/// </summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate containing the method to run.</param>
		/// <returns>The newly created <see cref="GameFiber"/>.</returns>
		public static extern GameFiber StartNew(ThreadStart start);

		/// <summary>
		/// Pauses the current <see cref="GameFiber"/> indefinitely
		/// </summary>
		public static extern void Hibernate();

		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to sleep for the specified number of seconds
		/// </summary>
		/// <param name="duration">The number of seconds to sleep</param>
		public static extern void Sleep(int duration);
		
		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to wait for the specified number of seconds.  This method differs from <see cref="Sleep"/> as it does not pause the current <see cref="GameFiber"/>.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		public static extern void Wait(int duration);

		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to give up control
		/// </summary>
		public static extern void Yield();

		#endregion
		
		/// <summary>
		/// Wakes this <see cref="GameFiber"/> from hibernation
		/// </summary>
		 public virtual extern void Wake();
		 
		/// <summary>
		/// Pauses the current <see cref="GameFiber"/> indefinitely.
		/// </summary>
		 protected virtual extern void HibernateThis();

		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to sleep for the specified number of seconds.
		/// </summary>
		 protected virtual extern void SleepThis(int duration);
		 
		/// <summary>
		/// Causes the current <see cref="GameFiber"/> to wait for the specified number of seconds.  This method differs from <see cref="Sleep"/> as it does not pause the current <see cref="GameFiber"/>.  A notable difference is the game will not pause while this method is being executed.
		/// </summary>
		 protected virtual extern void WaitThis(int duration);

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
					unchecked
					{
						ulong startTime = Game.TickCount;
						while (Game.TickCount < (ulong)duration + startTime)
						{
							start();
							GameFiber.Sleep(0);
						}
					}
				}
				else
				{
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
