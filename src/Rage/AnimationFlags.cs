/*
 * Bit flags that say how an animation task plays; each named value holds one bit of a uint, so
 * values combine with bitwise OR and are tested with AND. Most bits have two names: an older one
 * marked obsolete and hidden from editors, and a newer one with the same number, so either name
 * sets and tests the same bit. Within the shown code, AnimationTask reads only the Loop bit.
 */
using System;
using System.ComponentModel;

namespace Rage
{
	/// <summary>
	/// Defines the set of values used to specify animation flags used for the AI task.
	/// </summary>
	[Flags]
	public enum AnimationFlags : uint
	{
		/// <summary>
		/// The empty set: no bit is set, so a test such as (flags &amp; None) != 0 is never true.
		/// </summary>
		None = 0,
		/// <summary>
		/// AnimationTask treats an animation as looped only when this bit is set and its length is
		/// above zero; then CurrentTime wraps, so with a 2-second length and 5 seconds played it
		/// reads 1, and HasEnded stays false.
		/// </summary>
		Loop = 1,
		StayInEndFrame = 2,
		/// <summary>
		/// Each obsolete name shares its value with the name that follows it, so parsing either
		/// name yields the same value, while ToString may return either name for that value.
		/// </summary>
		[Obsolete("Use AnimationFlags.RepositionWhenFinished instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown4 = 4,
		RepositionWhenFinished = 4,
		[Obsolete("Use AnimationFlags.NotInterruptable instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown8 = 8,
		NotInterruptable = 8,
		UpperBodyOnly = 16,
		SecondaryTask = 32,
		[Obsolete("Use AnimationFlags.ReorientWhenFinished instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown64 = 64,
		ReorientWhenFinished = 64,
		Idle = 128,
		[Obsolete("Use AnimationFlags.Additive instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown256 = 256,
		Additive = 256,
		[Obsolete("Use AnimationFlags.DisableCollision instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		NoSound1 = 512,
		DisableCollision = 512,
		[Obsolete("Use AnimationFlags.OverridePhysics instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		NoSound2 = 1024,
		OverridePhysics = 1024,
		[Obsolete("Use AnimationFlags.DisableGravity instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		NoSound3 = 2048,
		DisableGravity = 2048,
		[Obsolete("Use AnimationFlags.ExtractInitialOffset instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown4096 = 4096,
		ExtractInitialOffset = 4096,
		[Obsolete("Use AnimationFlags.ExitAfterInterruption instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown8192 = 8192,
		ExitAfterInterruption = 8192,
		[Obsolete("Use AnimationFlags.SyncBlendInWithMovement instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown16384 = 16384,
		SyncBlendInWithMovement = 16384,
		[Obsolete("Use AnimationFlags.SyncBlendOutWithMovement instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown32768 = 32768,
		SyncBlendOutWithMovement = 32768,
		[Obsolete("Use AnimationFlags.SyncContinuouslyWithMovement instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown65536 = 65536,
		SyncContinuouslyWithMovement = 65536,
		[Obsolete("Use AnimationFlags.ForceStart instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown131072 = 131072,
		ForceStart = 131072,
		[Obsolete("Use AnimationFlags.UseKinematicPhysics instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown262144 = 262144,
		UseKinematicPhysics = 262144,
		/// <summary>
		/// Like RagdollOnCollision below, this bit has only one name and no obsolete alias.
		/// </summary>
		DisableRootMotion = 524288,
		[Obsolete("Use AnimationFlags.HideWeapon instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown1048576 = 1048576,
		HideWeapon = 1048576,
		[Obsolete("Use AnimationFlags.KillPedWhenFinished instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown2097152 = 2097152,
		KillPedWhenFinished = 2097152,
		RagdollOnCollision = 4194304,
		[Obsolete("Use AnimationFlags.DoNotExitOnDeath instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown8388608 = 8388608,
		DoNotExitOnDeath = 8388608,
		[Obsolete("Use AnimationFlags.AbortOnWeaponDamage instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown16777216 = 16777216,
		AbortOnWeaponDamage = 16777216,
		[Obsolete("Use AnimationFlags.DisableForcedPhysicsUpdate instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown33554432 = 33554432,
		DisableForcedPhysicsUpdate = 33554432,
		[Obsolete("Use AnimationFlags.ProcessAttachmentsOnStart instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown67108864 = 67108864,
		ProcessAttachmentsOnStart = 67108864,
		[Obsolete("Use AnimationFlags.ExpandPedCapsuleFromSkeleton instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown134217728 = 134217728,
		ExpandPedCapsuleFromSkeleton = 134217728,
		[Obsolete("Use AnimationFlags.UseAlternativeFirstPersonAnimation instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown268435456 = 268435456,
		UseAlternativeFirstPersonAnimation = 268435456,
		[Obsolete("Use AnimationFlags.FinishBlendOutAtEndFrame instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown536870912 = 536870912,
		FinishBlendOutAtEndFrame = 536870912,
		[Obsolete("Use AnimationFlags.UseFullBlending instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		Unknown1073741824 = 1073741824,
		UseFullBlending = 1073741824,
		/// <summary>
		/// The top bit of the uint, 2147483648 being 2 to the 31st; unlike the other Unknown names,
		/// it has no newer alias and is not marked obsolete.
		/// </summary>
		Unknown2147483648 = 2147483648,
	}
}
