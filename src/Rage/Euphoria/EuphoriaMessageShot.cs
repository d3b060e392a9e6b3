using System;

using Rage;
using Rage.Attributes;
using Rage.Euphoria;

namespace Rage.Euphoria
{
    /// <summary>
    /// Represents standard message code used for shots and projectiles.
    /// </summary>
    public unsafe class EuphoriaMessageShot : EuphoriaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EuphoriaMessageShot"/> class.
        /// </summary>
        public EuphoriaMessageShot() : base("shot", false)
        {
        }

        /// <summary>
        /// Returns the body stiffness (low values go floppy, high values are stiff).
        /// </summary>
        [EuphoriaParameter("bodyStiffness", Type = typeof(float), DefaultValue = 11.0f, MinimumValue = 6.0f, MaximumValue = 16.0f)]
        public float BodyStiffness { get; set; }

        /// <summary>
        /// Returns the body damping (legs under the body).
        /// </summary>
        [EuphoriaParameter("spineDamping", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.1f, MaximumValue = 2.0f)]
        public float SpineDamping { get; set; }

        /// <summary>
        /// Returns the arm stiffness (arm tension).
        /// </summary>
        [EuphoriaParameter("armStiffness", Type = typeof(float), DefaultValue = 10.0f, MinimumValue = 6.0f, MaximumValue = 16.0f)]
        public float ArmStiffness { get; set; }

        /// <summary>
        /// Returns the head height and head bobbing.
        /// </summary>
        [EuphoriaParameter("initialNeckStiffness", Type = typeof(float), DefaultValue = 14.0f, MinimumValue = 3.0f, MaximumValue = 16.0f)]
        public float InitialNeckStiffness { get; set; }

        /// <summary>
        /// Returns the head height and head bobbing.
        /// </summary>
        [EuphoriaParameter("initialNeckDamping", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.1f, MaximumValue = 10.0f)]
        public float InitialNeckDamping { get; set; }

        /// <summary>
        /// Returns the head height and head bobbing.
        /// </summary>
        [EuphoriaParameter("neckStiffness", Type = typeof(float), DefaultValue = 14.0f, MinimumValue = 3.0f, MaximumValue = 16.0f)]
        public float NeckStiffness { get; set; }

        /// <summary>
        /// Returns the head height and head bobbing.
        /// </summary>
        [EuphoriaParameter("neckDamping", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.1f, MaximumValue = 2.0f)]
        public float NeckDamping { get; set; }

        /// <summary>
        /// Returns the scaling of strength caused by internal looseness (arms).
        /// </summary>
        [EuphoriaParameter("kMultOnLoose", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float KMultOnLoose { get; set; }

        /// <summary>
        /// Returns the scaling of stiffness when four legs are touching (legs).
        /// </summary>
        [EuphoriaParameter("kMult4Legs", Type = typeof(float), DefaultValue = 0.3f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float KMult4Legs { get; set; }

        /// <summary>
        /// Returns the starting amount of looseness.
        /// </summary>
        [EuphoriaParameter("loosenessAmount", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float LoosenessAmount { get; set; }

        /// <summary>
        /// Returns how much looseness to apply when falling.
        /// </summary>
        [EuphoriaParameter("looseness4Fall", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float Looseness4Fall { get; set; }

        /// <summary>
        /// Returns how much looseness to apply when staggering.
        /// </summary>
        [EuphoriaParameter("looseness4Stagger", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float Looseness4Stagger { get; set; }

        /// <summary>
        /// Returns the minimum looseness allowed in the arms.
        /// </summary>
        [EuphoriaParameter("minArmsLooseness", Type = typeof(float), DefaultValue = 0.1f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float MinArmsLooseness { get; set; }

        /// <summary>
        /// Returns the minimum looseness allowed in the legs.
        /// </summary>
        [EuphoriaParameter("minLegsLooseness", Type = typeof(float), DefaultValue = 0.1f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float MinLegsLooseness { get; set; }

        /// <summary>
        /// Returns the amount of time the hands are held on the object/wound.
        /// </summary>
        [EuphoriaParameter("grabHoldTime", Type = typeof(float), DefaultValue = 2.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float GrabHoldTime { get; set; }

        /// <summary>
        /// Returns the state of the exaggeration's cpain blend.
        /// </summary>
        [EuphoriaParameter("spineBlendExagCPain", Type = typeof(bool), DefaultValue = false)]
        public bool SpineBlendExagCPain { get; set; }

        /// <summary>
        /// Returns the starting twist to spine.
        /// </summary>
        [EuphoriaParameter("spineBlendZero", Type = typeof(float), DefaultValue = 0.6f, MinimumValue = -0.1f, MaximumValue = 1.0f)]
        public float SpineBlendZero { get; set; }

        /// <summary>
        /// Returns the state of whether the ped is wearing a bullet proof vest.
        /// </summary>
        [EuphoriaParameter("bulletProofVest", Type = typeof(bool), DefaultValue = false)]
        public bool BulletProofVest { get; set; }

        /// <summary>
        /// Returns what to do with the ped when the player releases the trigger.
        /// </summary>
        [EuphoriaParameter("alwaysResetLooseness", Type = typeof(bool), DefaultValue = true)]
        public bool AlwaysResetLooseness { get; set; }

        /// <summary>
        /// Returns what to do with the ped when the player releases the trigger.
        /// </summary>
        [EuphoriaParameter("alwaysResetNeckLooseness", Type = typeof(bool), DefaultValue = true)]
        public bool AlwaysResetNeckLooseness { get; set; }

        /// <summary>
        /// Returns a scaling factor for angVel
        /// </summary>
        [EuphoriaParameter("angVelScale", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float AngVelScale { get; set; }

        /// <summary>
        /// Returns the subset of joints to scale
        /// </summary>
        [EuphoriaParameter("angVelScaleMask", Type = typeof(string), DefaultValue = "fb")]
        public string AngVelScaleMask { get; set; }

        /// <summary>
        /// Returns the fling width.
        /// </summary>
        [EuphoriaParameter("flingWidth", Type = typeof(float), DefaultValue = 0.5f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float FlingWidth { get; set; }

        /// <summary>
        /// Returns the fling time.
        /// </summary>
        [EuphoriaParameter("flingTime", Type = typeof(float), DefaultValue = 0.6f, MinimumValue = 0.0f, MaximumValue = 1.0f)]
        public float FlingTime { get; set; }

        /// <summary>
        /// Returns the time to wait before reaching for bullet wound.
        /// </summary>
        [EuphoriaParameter("timeBeforeReachForWound", Type = typeof(float), DefaultValue = 0.2f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float TimeBeforeReachForWound { get; set; }

        /// <summary>
        /// Returns the exaggeration.
        /// </summary>
        [EuphoriaParameter("exagDuration", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float ExagDuration { get; set; }

        /// <summary>
        /// Returns the exaggeration magnitude.
        /// </summary>
        [EuphoriaParameter("exagMag", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float ExagMag { get; set; }

        /// <summary>
        /// Returns the exaggeration twist magnitude (with respect to the exaggeration magnitude).
        /// </summary>
        [EuphoriaParameter("exagTwistMag", Type = typeof(float), DefaultValue = 0.5f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float ExagTwistMag { get; set; }

        /// <summary>
        /// Returns the exaggeration smooth to zero.
        /// </summary>
        [EuphoriaParameter("exagSmooth2Zero", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float ExagSmooth2Zero { get; set; }

        /// <summary>
        /// Returns the exaggeration time transition zero.
        /// </summary>
        [EuphoriaParameter("exagZeroTime", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float ExagZeroTime { get; set; }

        /// <summary>
        /// Returns the joint limit smooth to time.
        /// </summary>
        [EuphoriaParameter("cpainSmooth2Time", Type = typeof(float), DefaultValue = 0.2f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float CpainSmooth2Time { get; set; }

        /// <summary>
        /// Returns the joint limit duration.
        /// </summary>
        [EuphoriaParameter("cpainDuration", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float CpainDuration { get; set; }

        /// <summary>
        /// Returns the joint limit magnitude.
        /// </summary>
        [EuphoriaParameter("cpainMag", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float CpainMag { get; set; }

        /// <summary>
        /// Returns the joint limit twist magnitude (with respect to the joint limit magnitude).
        /// </summary>
        [EuphoriaParameter("cpainTwistMag", Type = typeof(float), DefaultValue = 0.5f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float CpainTwistMag { get; set; }

        /// <summary>
        /// Returns the joint limit smooth to zero.
        /// </summary>
        [EuphoriaParameter("cpainSmooth2Zero", Type = typeof(float), DefaultValue = 1.5f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float CpainSmooth2Zero { get; set; }

        /// <summary>
        /// Returns the state of whether to crouch the ped.
        /// </summary>
        [EuphoriaParameter("crouching", Type = typeof(bool), DefaultValue = false)]
        public bool Crouching { get; set; }

        /// <summary>
        /// Returns the state of whether the ped should hold their arms like a chicken.
        /// </summary>
        [EuphoriaParameter("chickenArms", Type = typeof(bool), DefaultValue = false)]
        public bool ChickenArms { get; set; }

        /// <summary>
        /// Returns the state of whether the ped reaches for wounds.
        /// </summary>
        [EuphoriaParameter("reachForWound", Type = typeof(bool), DefaultValue = true)]
        public bool ReachForWound { get; set; }

        /// <summary>
        /// Returns the state of whether the ped flings when stabbed.
        /// </summary>
        [EuphoriaParameter("fling", Type = typeof(bool), DefaultValue = false)]
        public bool Fling { get; set; }

        /// <summary>
        /// Returns the state of whether the ped will use arm for weapon retention behaviors when arm is injured.
        /// </summary>
        [EuphoriaParameter("allowInjuredArm", Type = typeof(bool), DefaultValue = false)]
        public bool AllowInjuredArm { get; set; }

        /// <summary>
        /// Returns the state of whether the ped will use leg for weapon retention behaviors when leg is injured.
        /// </summary>
        [EuphoriaParameter("allowInjuredLeg", Type = typeof(bool), DefaultValue = true)]
        public bool AllowInjuredLeg { get; set; }

        /// <summary>
        /// Returns the state of whether the ped will attempt to reach for wounds past their mid thigh.
        /// </summary>
        [EuphoriaParameter("allowInjuredLowerLegReach", Type = typeof(bool), DefaultValue = false)]
        public bool AllowInjuredLowerLegReach { get; set; }

        /// <summary>
        /// Returns the state of whether the ped will attempt to reach for wounds past their mid thigh.
        /// </summary>
        [EuphoriaParameter("allowInjuredThighReach", Type = typeof(bool), DefaultValue = true)]
        public bool AllowInjuredThighReach { get; set; }

        /// <summary>
        /// Returns the state of whether all mixing should be disabled for hands and neck.
        /// </summary>
        [EuphoriaParameter("stableHandsAndNeck", Type = typeof(bool), DefaultValue = false)]
        public bool StableHandsAndNeck { get; set; }

        /// <summary>
        /// Returns the state of whether the attack is a melee attack.
        /// </summary>
        [EuphoriaParameter("melee", Type = typeof(bool), DefaultValue = false)]
        public bool Melee { get; set; }

        /// <summary>
        /// Returns the type of falling reaction Euphoria should perform, such as bracing.
        /// </summary>
        [EuphoriaParameter("fallingReaction", Type = typeof(int), DefaultValue = 0, MinimumValue = 0, MaximumValue = 3)]
        public int FallingReaction { get; set; }

        /// <summary>
        /// Returns the state of whether the ped will use a better falling behavior.
        /// </summary>
        [EuphoriaParameter("useExtendedCatchFall", Type = typeof(bool), DefaultValue = false)]
        public bool UseExtendedCatchFall { get; set; }

        /// <summary>
        /// Returns the initial time before weakening starts.
        /// </summary>
        [EuphoriaParameter("initialWeaknessZeroDuration", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float InitialWeaknessZeroDuration { get; set; }

        /// <summary>
        /// Returns the duration of ramping up until full strength.
        /// </summary>
        [EuphoriaParameter("initialWeaknessRampDuration", Type = typeof(float), DefaultValue = 0.4f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float InitialWeaknessRampDuration { get; set; }

        /// <summary>
        /// Returns the initial delay before neck weakness starts.
        /// </summary>
        [EuphoriaParameter("initialNeckDuration", Type = typeof(float), DefaultValue = 0.0f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float InitialNeckDuration { get; set; }

        /// <summary>
        /// Returns the neck ramp duration.
        /// </summary>
        [EuphoriaParameter("initialNeckRampDuration", Type = typeof(float), DefaultValue = 0.4f, MinimumValue = 0.0f, MaximumValue = 10.0f)]
        public float InitialNeckRampDuration { get; set; }

        /// <summary>
        /// Returns the state of whether the ped uses CStr modulation.
        /// </summary>
        [EuphoriaParameter("useCStrModulation", Type = typeof(bool), DefaultValue = false)]
        public bool UseCStrModulation { get; set; }

        /// <summary>
        /// Returns the modulation range minimum value of all upper legs touching (minimum strength).
        /// </summary>
        [EuphoriaParameter("cStrUpperMin", Type = typeof(float), DefaultValue = 0.1f, MinimumValue = 0.1f, MaximumValue = 1.0f)]
        public float CStrUpperMin { get; set; }

        /// <summary>
        /// Returns the maximum value of all upper legs touching (minimum strength).
        /// </summary>
        [EuphoriaParameter("cStrUpperMax", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.1f, MaximumValue = 1.0f)]
        public float CStrUpperMax { get; set; }

        /// <summary>
        /// Returns the modulation range minimum value of all all lower legs touching (minimum strength).
        /// </summary>
        [EuphoriaParameter("cStrLowerMin", Type = typeof(float), DefaultValue = 0.1f, MinimumValue = 0.1f, MaximumValue = 1.0f)]
        public float CStrLowerMin { get; set; }

        /// <summary>
        /// Returns the maximum value of all lower legs touching (minimum strength).
        /// </summary>
        [EuphoriaParameter("cStrLowerMax", Type = typeof(float), DefaultValue = 1.0f, MinimumValue = 0.1f, MaximumValue = 1.0f)]
        public float CStrLowerMax { get; set; }

        /// <summary>
        /// Returns the death timer.
        /// </summary>
        [EuphoriaParameter("deathTime", Type = typeof(float), DefaultValue = -1.0f, MinimumValue = -1.0f, MaximumValue = 1000.0f)]
        public float DeathTime { get; set; }
    }
}
