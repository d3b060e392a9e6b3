using System;

namespace Rage
{
	/// <summary>
	/// Instructs the the <see cref="Ped"/> to the play the specified animation. This class cannot be inherited.
	/// </summary>
	public sealed class AnimationTask : Task
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AnimationTask"/> class.
		/// </summary>
		/// <param name="ped">The <see cref="Ped"/> to play the animation.</param>
		/// <param name="id">The unique identifier of the <see cref="AnimationTask"/>.</param>
		/// <param name="animationDictionary">The <see cref="AnimationDictionary"/> to pull the animation from.</param>
		/// <param name="animationName">The specified animation name from the animation dictionary.</param>
		internal AnimationTask(Ped ped, uint id, AnimationDictionary animationDictionary, string animationName) : this(ped, id, "PlayAnimation", animationDictionary, animationName) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="AnimationTask"/> class.
		/// </summary>
		/// <param name="ped">The <see cref="Ped"/> to play the animation.</param>
		/// <param name="id">The unique identifier of the <see cref="AnimationTask"/>.</param>
		/// <param name="name">The <see cref="string"/> containing a unique name to reference the <see cref="AnimationTask"/> as.</param>
		/// <param name="animationDictionary">The <see cref="AnimationDictionary"/> to pull the animation from.</param>
		/// <param name="animationName">The specified animation name from the animation dictionary.</param>
		internal AnimationTask(Ped ped, uint id, string name, AnimationDictionary animationDictionary, string animationName) : base(ped, id, name)
		{
			(AnimationDictionary, AnimationName, _StartedAt) = (animationDictionary, animationName, Game.GameTime);
			// Length stays 0 when the dictionary or the animation is not listed. A zero length
			// counts as never looped, already ended and not playing.
			Length = GTA5.ModelList.Animations.TryGetValue(animationDictionary.Name, out var animations) && animations.TryGetValue(animationName, out float length) ? length : 0f;
		}

		/// <summary>
		/// _TimeAtStart is the animation time at game time _StartedAt. PlayedTime adds the elapsed
		/// game milliseconds scaled by _PlayRate. Example: 0.5 s at 10000 ms with rate 2 gives 0.5
		/// + 1.5 * 2 = 3.5 s at 11500 ms.
		/// </summary>
		private uint _StartedAt;
		/// <summary>
		/// The rate starts at 1, which is normal speed.
		/// </summary>
		private float _PlayRate = 1f, _TimeAtStart;

		/// <summary>
		/// Gets how the animation plays: a looped one starts again at its end until the task is cleared.
		/// </summary>
		internal AnimationFlags Flags { get; set; }

		/// <summary>
		/// Gets how far the animation has played since it started, in seconds, counting each loop.
		/// </summary>
		private float PlayedTime => _TimeAtStart + (Game.GameTime - _StartedAt) / 1000f * _PlayRate;

		/// <summary>
		/// Needs a positive length, so CurrentTime never takes a remainder by zero, which would
		/// give NaN.
		/// </summary>
		private bool IsLooped => (Flags & AnimationFlags.Loop) != 0 && Length > 0f;

		/// <summary>
		/// Gets whether an animation that is not looped has played to its end.
		/// </summary>
		internal bool HasEnded => !IsLooped && PlayedTime >= Length;

		/// <summary>
		/// Gets the <see cref="AnimationDictionary"/> that the animation is pulled from.
		/// </summary>
		public AnimationDictionary AnimationDictionary
		{
			get;
		}

		/// <summary>
		/// Gets the name of the animation set in the dictionary playing.
		/// </summary>
		public string AnimationName
		{
			get;
		}

		/// <summary>
		/// Gets the total length in seconds of the animation playing.
		/// </summary>
		public float Length
		{
			get;
		}

		/// <summary>
		/// Gets a <see cref="System.Boolean"/> indicating whether or not the animation is currently playing.
		/// </summary>
		public bool IsPlaying
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get => IsActive && CurrentTime < Length;
		}

		/// <summary>
		/// Gets or sets the current time of the animation playing in seconds.
		/// </summary>
		public float CurrentTime
		{
			// A looped animation wraps, so 7.5 s played of a 3 s animation reads 1.5 s. Otherwise
			// the time is clamped at Length.
			get => IsLooped ? PlayedTime % Length : Math.Min(Length, PlayedTime);
			// Restarts the clock so PlayedTime goes on from value at the current game time. The
			// play rate is kept.
			set => (_TimeAtStart, _StartedAt) = (value, Game.GameTime);
		}

		/// <summary>
		/// Gets or sets the ratio (0.0 - 1.0) of the animation's current time to its total length.
		/// </summary>
		public float CurrentTimeRatio
		{
			// A zero-length animation reads as fully played, ratio 1.
			get => Length > 0f ? CurrentTime / Length : 1f;
			// With Length 0 any ratio sets the time to 0.
			set => CurrentTime = value * Length;
		}

		/// <summary>
		/// Gets or sets the ratio (0.0 - 1.0) of the animation's total length remaining.
		/// </summary>
		public float RemainingTimeRatio
		{
			get => 1f - CurrentTimeRatio;
			set => CurrentTimeRatio = 1f - value;
		}

		/// <summary>
		/// Gets or sets the play rate ratio of the animation.  1.0f is considered normal speed, 2.0f would be double speed, etc.
		/// </summary>
		public float PlayRate
		{
			// Captures the current time at the old rate before switching. Time already played is
			// then not rescaled by the new rate.
			set => (_TimeAtStart, _StartedAt, _PlayRate) = (CurrentTime, Game.GameTime, value);
		}
	}
}
