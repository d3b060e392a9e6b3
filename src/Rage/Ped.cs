/*
 * Models a pedestrian on top of Entity, with most of its state held in plain properties and
 * private fields. Each placing constructor chooses a model and passes IsPedModel along with it.
 * The model is given, taken from the plugin's DefaultPedType setting, or picked by a predicate.
 * Position and heading come from the caller or else from the local player's character.
 * CurrentVehicle, LastVehicle and SeatIndex record occupancy, and WarpIntoVehicle and LeaveVehicle
 * change them together with the vehicle attachment and the vehicle's PreviousOccupants. Clothing
 * variations, speech end time, wetness, blood and per-player targetability live in members the
 * public methods read and write, while Tasks and Inventory are created on first access.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Rage
{
    /// <exclude />
    [Serializable]
    public class Ped : Entity
    {
        #region Constructors

        /// <exclude />
        public Ped(Model model, Vector3 position, float heading)
        {
            // The explicit model and IsPedModel are handed to Place together; every placing
            // constructor below ends in this same call with different sources for model, position
            // and heading.
            Place(model, position, heading, IsPedModel);
        }


        /// <exclude />
        public Ped(Vector3 position, float heading)
        {
            // The model comes from DefaultModel, read from the plugin's DefaultPedType setting
            // through the lambda; position and heading are the caller's.
            Place(DefaultModel(plugin => plugin.DefaultPedType, IsPedModel), position, heading, IsPedModel);
        }


        /// <exclude />
        public Ped(Vector3 position)
        {
            // Heading is copied once from the local player's character, so that character must be
            // set when this runs; later turns of the player do not affect the new ped.
            Place(DefaultModel(plugin => plugin.DefaultPedType, IsPedModel), position, Game.LocalPlayer.Character.Heading, IsPedModel);
        }


        /// <exclude />
        public Ped()
        {
            // Position and heading are both taken from the local player's character, so the ped
            // appears where the player stands, facing the same way.
            Place(DefaultModel(plugin => plugin.DefaultPedType, IsPedModel), Game.LocalPlayer.Character.Position, Game.LocalPlayer.Character.Heading, IsPedModel);
        }


        /// <exclude />
        public Ped(Predicate<Model> modelPredicate, Vector3 position, float heading)
        {
            // The model is whatever PickModel returns for the caller's predicate together with
            // IsPedModel; position and heading are the caller's.
            Place(PickModel(modelPredicate, IsPedModel), position, heading, IsPedModel);
        }


        /// <exclude />
        public Ped(Predicate<Model> modelPredicate, Vector3 position)
        {
            // Same model choice as above, but the heading is the local player's character's
            // heading at construction time.
            Place(PickModel(modelPredicate, IsPedModel), position, Game.LocalPlayer.Character.Heading, IsPedModel);
        }


        /// <exclude />
        public Ped(Predicate<Model> modelPredicate)
        {
            // A predicate-picked model placed at the local player's character's position and with
            // its heading.
            Place(PickModel(modelPredicate, IsPedModel), Game.LocalPlayer.Character.Position, Game.LocalPlayer.Character.Heading, IsPedModel);
        }


        /// <exclude />
        protected internal Ped(PoolHandle handle) : base(handle)
        {
        }

        /// <summary>
        /// Passed to Place, DefaultModel and PickModel by each placing constructor, so model
        /// selection is tied to ped models.
        /// </summary>
        private static bool IsPedModel(Model model) => model.IsPed;

        /// <summary>
        /// Explicitly assigned group; while null, the RelationshipGroup getter derives one from
        /// player status and the model's traits instead.
        /// </summary>
        private RelationshipGroup? _RelationshipGroup;
        /// <summary>
        /// Created on the first read of Tasks and reused afterwards.
        /// </summary>
        private TaskInvoker _Tasks;
        /// <summary>
        /// Created on the first read of Inventory and reused afterwards.
        /// </summary>
        private PedInventory _Inventory;

        /// <summary>
        /// Drawable and texture chosen per component index. Only SetVariation writes it and
        /// ResetVariation clears it; GetVariation reads a missing component as (0, 0).
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, (int Drawable, int Texture)> _Variations = new System.Collections.Generic.Dictionary<int, (int, int)>();

        /// <summary>
        /// Gets the ids of the players that can't target this ped, when its speech ends, how high it is wet, and whether it bleeds.
        /// </summary>
        internal System.Collections.Generic.HashSet<int> NotTargetableByPlayers { get; } = new System.Collections.Generic.HashSet<int>();

        /// <summary>
        /// Game time at which the last recognised ambient speech stops, in the units of
        /// Game.GameTime; IsAnySpeechPlaying is true only while GameTime is below it.
        /// </summary>
        internal uint SpeechEndsAt { get; private set; }

        /// <summary>
        /// Written by SetWetnessHeight with any float and reset to 0 by ClearWetness.
        /// </summary>
        internal float WetnessHeight { get; private set; }

        /// <summary>
        /// Turned on only by HurtAt and off only by ClearBlood.
        /// </summary>
        internal bool IsBloodied { get; private set; }

        /// <summary>
        /// Hurts this ped at a position: the bone nearest to it is its last damaged bone, and it bleeds.
        /// </summary>
        internal void HurtAt(Vector3 position)
        {
            // Bones with id 0 are left out; the rest are ordered by the distance from their
            // position, looked up by name, to the given point, and the nearest one is taken.
            // Example: bones 0.2 and 0.5 away from the point make the 0.2 one the last damaged
            // bone.
            var nearest = Bones.Where(bone => bone.Id != 0).OrderBy(bone => Vector3.Distance(GetBonePosition(bone.Name), position)).FirstOrDefault();
            (LastDamageBone, IsBloodied) = ((PedBoneId)nearest.Id, true);
        }

        /// <summary>
        /// True only when seated in a vehicle whose model has at least one of the listed traits;
        /// the pattern match fails on a null CurrentVehicle, so a ped on foot always gets false.
        /// </summary>
        private bool IsInVehicleWith(params string[] traits) => CurrentVehicle is Vehicle vehicle && Array.Exists(traits, trait => vehicle.Model.Has(trait));

        #endregion

        #region Properties

        /// <exclude />
        public bool IsLocalPlayer => Game.LocalPlayer?.Character == this;

        /// <exclude />
        public bool IsPlayer => IsLocalPlayer;

        /// <exclude />
        public bool IsInjured => Health < InjuryHealthThreshold;

        /// <exclude />
        public float InjuryHealthThreshold { get; set; } = 100f;

        /// <exclude />
        public float FatalInjuryHealthThreshold { get; set; } = 100f;

        /// <exclude />
        [Obsolete("Use IsDead instead. This property will be removed in a later update.", true)]
        public bool IsFatallyInjured { get; }

        /// <exclude />
        public bool IsStopped { get; }

        /// <exclude />
        public bool CanOnlyBeDamagedByPlayer { set; internal get; }

        /// <exclude />
        public bool IsShooting { get; }

        /// <exclude />
        public int Accuracy { get; set; }

        /// <exclude />
        public Vehicle CurrentVehicle { get; internal set; }

        /// <exclude />
        public Vehicle LastVehicle { get; internal set; }

        /// <exclude />
        public bool IsGettingIntoVehicle { get; }

        /// <exclude />
        public RelationshipGroup RelationshipGroup { get => _RelationshipGroup ?? (IsLocalPlayer ? "PLAYER" : Model.Has("police") ? "COP" : IsFemale ? "CIVFEMALE" : "CIVMALE"); set => _RelationshipGroup = value; }

        /// <exclude />
        public bool IsMale => Model.Has("male");

        /// <exclude />
        public bool IsFemale => Model.Has("female");

        /// <exclude />
        public bool IsHuman => Model.Has("human");

        /// <exclude />
        public bool IsOnFoot => CurrentVehicle is null;

        /// <exclude />
        public bool IsOnBike => IsInVehicleWith("bike", "bicycle");

        /// <exclude />
        public bool IsInBoat => IsInVehicleWith("boat");

        /// <exclude />
        public bool IsInSubmersible => IsInVehicleWith("submarine");

        /// <exclude />
        public bool IsInHelicopter => IsInVehicleWith("heli");

        /// <exclude />
        public bool IsInPlane => IsInVehicleWith("plane");

        /// <exclude />
        public bool IsInAirVehicle => IsInVehicleWith("heli", "plane");

        /// <exclude />
        public bool IsInSeaVehicle => IsInVehicleWith("boat", "submarine");

        /// <exclude />
        public bool IsPlantingBomb { get; }

        /// <exclude />
        public TaskInvoker Tasks => _Tasks ??= new TaskInvoker(this);

        /// <exclude />
        public string Voice { set; internal get; }

        /// <exclude />
        public bool IsAimingFromCover { get; }

        /// <exclude />
        public bool IsReloading { get; }

        /// <exclude />
        public bool IsInCombat { get; }

        /// <exclude />
        public bool IsInMeleeCombat { get; }

        /// <exclude />
        public bool CanDrownOutsideVehicles { set; internal get; }

        /// <exclude />
        public bool CanDrownInVehicles { set; internal get; }

        /// <exclude />
        public bool StaysInVehiclesWhenJacked { set; internal get; }

        /// <exclude />
        public bool CanBeShotInVehicles { set; internal get; }

        /// <exclude />
        public int Money { get; set; }

        /// <exclude />
        public int Armor { get; set; }

        /// <exclude />
        public bool CanBeTargetted { set; internal get; }

        /// <exclude />
        public bool IsFalling { get; }

        /// <exclude />
        public bool IsJumping { get; }

        /// <exclude />
        public bool IsClimbing { get; }

        /// <exclude />
        public bool IsSwimming { get; }

        /// <exclude />
        public bool IsDiving { get; }

        /// <exclude />
        public bool IsPassenger => CurrentVehicle is not null && SeatIndex != -1;

        /// <exclude />
        public bool IsInTaxi => IsInVehicleWith("taxi");

        /// <exclude />
        public float VisionRange { set; internal get; }

        /// <exclude />
        public float HearingRange { set; internal get; }

        /// <exclude />
        public float VisualFieldMinimumHorizontalAngle { set; internal get; }

        /// <exclude />
        public float VisualFieldMaximumHorizontalAngle { set; internal get; }

        /// <exclude />
        public float VisualFieldMinimumVerticalAngle { set; internal get; }

        /// <exclude />
        public float VisualFieldMaximumVerticalAngle { set; internal get; }

        /// <exclude />
        public bool IsDoingDriveby { get; }

        /// <exclude />
        public bool IsJacking { get; }

        /// <exclude />
        public bool IsBeingJacked { get; }

        /// <exclude />
        public Ped Jacker { get; }

        /// <exclude />
        public Ped JackingTarget { get; }

        /// <exclude />
        public bool IsFleeing { get; }

        /// <exclude />
        public bool IsInCover { get; }

        /// <exclude />
        public bool IsInCoverFacingLeft { get; }

        /// <exclude />
        public bool IsInCoverFacingRight { get; }

        /// <exclude />
        public bool IsGoingIntoCover { get; }

        /// <exclude />
        public bool WillGetOutOfUpsideDownVehiclesAutomatically { set; internal get; }

        /// <exclude />
        public bool CanAttackFriendlies { set; internal get; }

        /// <exclude />
        public bool IsGettingUp { get; }

        /// <exclude />
        public bool IsRagdoll { get; set; }

        /// <exclude />
        public bool IsWearingHelmet { get; internal set; }

        /// <exclude />
        public bool IsPerformingStealthKill { get; }

        /// <exclude />
        public bool IsBeingStealthKilled { get; }

        /// <exclude />
        public bool BlockPermanentEvents { set; internal get; }

        /// <exclude />
        public int SeatIndex { get; internal set; } = -2;

        /// <exclude />
        public AnimationSet? MovementAnimationSet { get; set; }

        /// <exclude />
        public Group Group => Array.Find(World.GetAllGroups(), group => group.IsMember(this));

        /// <exclude />
        public string LastEuphoriaMessageName => GTA5.EuphoriaNatives.LastMessages.TryGetValue(Handle, out var message) ? message.Name : null;

        /// <exclude />
        public bool KeepTasks { set; internal get; }

        /// <exclude />
        public bool IsInAnyPoliceVehicle => IsInVehicleWith("police");

        /// <exclude />
        public bool IsInParachuteFreeFall { get; }

        /// <exclude />
        public bool IsVaulting { get; }

        /// <exclude />
        public bool IsBailingOutOfVehicle { get; }

        /// <exclude />
        public ParachuteState ParachuteState { get; internal set; }
        /// <exclude />
        public ParachuteLandingType ParachuteLandingType { get; }
        /// <exclude />
        public bool IsInStealthMode { get; }

        /// <exclude />
        public bool IsHangingOnToVehicle { get; }

        /// <exclude />
        public int SeatIndexTryingToEnter { get; }

        /// <exclude />
        public Vehicle VehicleTryingToEnter { get; }

        /// <exclude />
        public bool CanRagdoll { get; set; }

        /// <exclude />
        public Ped MeleeTarget { get; }

        /// <exclude />
        public Ped CombatTarget { get; }

        /// <exclude />
        public bool IsStill { get; }

        /// <exclude />
        public bool IsWalking { get; }

        /// <exclude />
        public bool IsRunning { get; }

        /// <exclude />
        public bool IsSprinting { get; }

        /// <exclude />
        public bool IsAiming { get; }

        /// <exclude />
        public int Alertness { get; set; }

        /// <exclude />
        public bool IsInWrithe { get; }

        /// <exclude />
        public bool IsCuffed { get; }

        /// <exclude />
        public bool IsRingtonePlaying { get; }

        /// <exclude />
        public bool IsWeaponReadyToShoot { get; }

        /// <exclude />
        public bool IsCurrentWeaponSilenced { get; }

        /// <exclude />
        public bool CanFlyThroughWindshields { get; set; }

        /// <exclude />
        public bool CanBeKnockedOffBikes { get; set; }

        /// <exclude />
        public bool CanBePulledOutOfVehicles { set; internal get; }

        /// <exclude />
        public bool CanPlayAmbientAnimations { set; internal get; }

        /// <exclude />
        public bool CanPlayGestureAnimations { set; internal get; }

        /// <exclude />
        public bool CanPlayVisemeAnimations { set; internal get; }

        /// <exclude />
        public bool IsArmIkEnabled { set; internal get; }

        /// <exclude />
        public bool IsHeadIkEnabled { set; internal get; }

        /// <exclude />
        public bool IsLegIkEnabled { set; internal get; }

        /// <exclude />
        public bool IsTorsoIkEnabled { set; internal get; }

        /// <exclude />
        public bool IsAnySpeechPlaying => Game.GameTime < SpeechEndsAt;

        /// <exclude />
        public bool IsPainAudioEnabled { set; internal get; }

        /// <exclude />
        public bool StaysInGroups { set; internal get; }

        /// <exclude />
        public FiringPattern FiringPattern { set; internal get; }

        /// <exclude />
        public bool DropsCurrentWeaponOnDeath { set; internal get; }

        /// <exclude />
        public bool DiesInstantlyInWater { set; internal get; }

        /// <exclude />
        public PedInventory Inventory => _Inventory ??= new PedInventory(this);

        /// <exclude />
        public DecisionMaker DecisionMaker { get; set; }

        /// <exclude />
        public PedBoneId LastDamageBone { get; internal set; }

        /// <exclude />
        public int MinimumGroundTimeForStungun { set; internal get; }

        /// <exclude />
        public bool IsStunned { get; }

        #endregion

        #region Methods

        /// <exclude />
        public override void Delete() => base.Delete();


        /// <exclude />
        public Ped Clone()
        {
            // The copy stands one unit to this ped's right with the same model and heading, and
            // takes health, max health, armor, accuracy, money and relationship group; variations,
            // inventory, vehicle and tasks are not carried over. Copying RelationshipGroup through
            // its setter makes even a derived group explicit on the clone.
            return new Ped(Model, GetOffsetPositionRight(1f), Heading) { Health = Health, MaxHealth = MaxHealth, Armor = Armor, Accuracy = Accuracy, Money = Money, RelationshipGroup = RelationshipGroup };
        }


        /// <exclude />
        public void OpenParachute() => ParachuteState = ParachuteState.Deploying;


        /// <exclude />
        public void ClearLastDamageBone() => LastDamageBone = 0;


        /// <exclude />
        public void ClearLastVehicle() => LastVehicle = null;


        /// <exclude />
        public void KnockOffBike() { if (IsOnBike) LeaveVehicle(); }


        /// <exclude />
        public int GetBoneIndex(PedBoneId boneId) => Array.FindIndex(Bones, bone => bone.Id == (ushort)boneId);


        /// <exclude />
        public Vector3 GetBonePosition(PedBoneId boneId) => GetBonePosition(GetBoneIndex(boneId));


        /// <exclude />
        public void GetBoneAxes(PedBoneId boneId, out Vector3 right, out Vector3 forward, out Vector3 up) => GetBoneAxes(GetBoneIndex(boneId), out right, out forward, out up);


        /// <exclude />
        public Quaternion GetBoneOrientation(PedBoneId boneId) => GetBoneOrientation(GetBoneIndex(boneId));


        /// <exclude />
        public Rotator GetBoneRotation(PedBoneId boneId) => GetBoneRotation(GetBoneIndex(boneId));


        /// <exclude />
        public bool IsBoneValid(PedBoneId boneId) => HasBone(GetBoneIndex(boneId));


        /// <exclude />
        public Ped[] GetNearbyPeds(int maximumCount) => World.GetAllPeds().Where(ped => ped != this).OrderBy(ped => ped.DistanceTo(this)).Take(maximumCount).ToArray();


        /// <exclude />
        public Vehicle[] GetNearbyVehicles(int maximumCount) => World.GetAllVehicles().OrderBy(vehicle => vehicle.DistanceTo(this)).Take(maximumCount).ToArray();


        /// <exclude />
        public void SetTargetableByPlayer(Player player, bool value) { if (value) NotTargetableByPlayers.Remove(player.Id); else NotTargetableByPlayers.Add(player.Id); }


        /// <exclude />
        public bool IsStandingOnVehicle(Vehicle vehicle)
        {
            // The feet are on the vehicle's top, within its length and width.
            Vector3 feet = vehicle.WorldToLocal(BelowPosition);
            // Seated peds never count, because IsOnFoot is required. The feet, in the vehicle's
            // local frame, must lie within half the width and half the length, and within 0.3 of
            // half the height. Example: width 2, length 4, height 1.5 and local feet (0.5, -1.8,
            // 0.9) pass, since 0.5 ≤ 1, 1.8 ≤ 2 and |0.9 − 0.75| = 0.15 ≤ 0.3.
            return IsOnFoot && Math.Abs(feet.X) <= vehicle.Width / 2f && Math.Abs(feet.Y) <= vehicle.Length / 2f && Math.Abs(feet.Z - vehicle.Height / 2f) <= 0.3f;
        }


        /// <exclude />
        public bool IsStandingOnVehicle() => World.GetAllVehicles().Any(IsStandingOnVehicle);


        /// <exclude />
        public void WarpIntoVehicle(Vehicle vehicle, int seatIndex)
        {
            // Seat count comes from the model info and is 0 when the info is missing; the highest
            // allowed index then becomes -2, so every seat index is rejected.
            int seats = vehicle.Model.Info?.Seats ?? 0;
            // Seats are numbered from -1 for the driver, so a model with 4 seats accepts -1 to 2;
            // anything outside throws before any ped is moved.
            if (seatIndex < -1 || seatIndex > seats - 2) throw new ArgumentOutOfRangeException(nameof(seatIndex), seatIndex, $"A {vehicle.Model} has seats -1 (the driver's) to {seats - 2}.");

            // Whoever sat there gets out beside the vehicle.
            Array.Find(World.GetAllPeds(), ped => ped.CurrentVehicle == vehicle && ped.SeatIndex == seatIndex)?.LeaveVehicle();
            // Leaves any vehicle this ped is already in, which records its old seat in
            // PreviousOccupants and drops the old attachment. If this ped already sat in the
            // requested seat, the line above has already taken it out, and this call does nothing.
            LeaveVehicle();
            // Even seats sit at x 0.5 and odd ones at -0.5. Seats below 1 sit forward at y 0.3,
            // the rest back at -0.8. Because -1 % 2 is -1 in C#, the driver gets (-0.5, 0.3, 0.2),
            // seat 0 gets (0.5, 0.3, 0.2) and seat 1 gets (-0.5, -0.8, 0.2).
            AttachTo(vehicle, 0, new Vector3(seatIndex % 2 == 0 ? 0.5f : -0.5f, seatIndex < 1 ? 0.3f : -0.8f, 0.2f), Rotator.Zero);
            (CurrentVehicle, LastVehicle, SeatIndex) = (vehicle, vehicle, seatIndex);
        }

        /// <summary>
        /// Takes this ped out of its vehicle, to the side of its seat.
        /// </summary>
        internal void LeaveVehicle()
        {
            // A ped on foot is left as it is, and no vehicle's PreviousOccupants changes.
            if (CurrentVehicle is null) return;
            // The exit side follows seat parity as in WarpIntoVehicle: even seats go to the right
            // and odd ones, the driver included, to the left. The distance is half the vehicle's
            // width plus 0.6, so a vehicle 2 wide puts the ped 1.6 from its centre line.
            Vector3 side = CurrentVehicle.GetOffsetPositionRight((SeatIndex % 2 == 0 ? 1f : -1f) * (CurrentVehicle.Width / 2f + 0.6f));
            // Drops the attachment made by WarpIntoVehicle before the ped is repositioned.
            Detach();
            // Only X and Y come from the side point; the ped keeps its own height.
            Position = new Vector3(side.X, side.Y, Position.Z);
            // Must run before CurrentVehicle is cleared, since the vehicle is reached through it;
            // SeatIndex is still the seat being left.
            CurrentVehicle.PreviousOccupants[SeatIndex] = this;
            (CurrentVehicle, SeatIndex) = (null, -2);
        }


        /// <exclude />
        public bool IsInAnyVehicle(bool atGetIn) => CurrentVehicle is not null;


        /// <exclude />
        public bool IsInVehicle(Vehicle vehicle, bool atGetIn) => CurrentVehicle is not null && CurrentVehicle == vehicle;


        /// <exclude />
        public void GiveHelmet(bool canBeRemovedByPed, HelmetTypes helmetType, int textureIndex) => IsWearingHelmet = true;


        /// <exclude />
        public void RemoveHelmet(bool instantly) => IsWearingHelmet = false;


        /// <exclude />
        public void PlayAmbientSpeech(string voiceName, string speechName, int number, SpeechModifier modifier)
        {
            // The game's speeches play for their lengths; any other name says nothing.
            if (GTA5.ModelList.Speeches.TryGetValue(speechName, out float seconds)) SpeechEndsAt = Game.GameTime + (uint)(seconds * 1000f);
        }


        /// <exclude />
        public void PlayAmbientSpeech(string speechName, bool useMegaphoneEffect) => PlayAmbientSpeech(Voice, speechName, 0, SpeechModifier.Standard);


        /// <exclude />
        public void PlayAmbientSpeech(string speechName) => PlayAmbientSpeech(speechName, false);


        /// <exclude />
        public void Kill() => Health = 0;


        /// <exclude />
        public void SetWetnessHeight(float height) => WetnessHeight = height;


        /// <exclude />
        public void ClearWetness() => WetnessHeight = 0f;


        /// <exclude />
        public void Resurrect() => Health = MaxHealth;


        /// <exclude />
        public int GetDrawableVariationCount(int componentIndex) => componentIndex >= 0 && componentIndex < Model.Info.Components.Length ? Model.Info.Components[componentIndex].Drawables : 0;


        /// <exclude />
        public int GetTextureVariationCount(int componentIndex, int drawableIndex) => drawableIndex >= 0 && drawableIndex < GetDrawableVariationCount(componentIndex) ? Model.Info.Components[componentIndex].Textures : 0;


        /// <exclude />
        public void GetVariation(int componentIndex, out int drawableIndex, out int drawableTextureIndex) => (drawableIndex, drawableTextureIndex) = _Variations.TryGetValue(componentIndex, out var variation) ? variation : (0, 0);


        /// <exclude />
        public void SetVariation(int componentIndex, int drawableIndex, int drawableTextureIndex)
        {
            // Only the texture is checked directly, but GetTextureVariationCount returns 0 for an
            // unknown component or an out-of-range drawable, so those cases throw here too.
            // Example: a component with 3 drawables and 2 textures accepts drawables 0 to 2 with
            // textures 0 to 1.
            if (drawableTextureIndex < 0 || drawableTextureIndex >= GetTextureVariationCount(componentIndex, drawableIndex)) throw new ArgumentOutOfRangeException(nameof(drawableTextureIndex), drawableTextureIndex, $"{Model} has no texture {drawableTextureIndex} of drawable {drawableIndex} in component {componentIndex}.");
            // Replaces any earlier choice for the component.
            _Variations[componentIndex] = (drawableIndex, drawableTextureIndex);
        }


        /// <exclude />
        public void RandomizeVariation()
        {
            // Every use of Random in the loop happens under a lock on it, so other code that locks
            // Random cannot interleave its draws.
            lock (Random)
            {
                // Visits each component listed in the model info, in index order.
                for (int component = 0; component < Model.Info.Components.Length; component++)
                {
                    // A drawable below the component's drawable count is drawn, then the texture
                    // count for that drawable is looked up.
                    int drawable = Random.Next(GetDrawableVariationCount(component)), textures = GetTextureVariationCount(component, drawable);
                    // Components with no possible texture are skipped rather than reaching
                    // SetVariation's throw, and any variation chosen for them earlier stays in
                    // place.
                    if (textures > 0) SetVariation(component, drawable, Random.Next(textures));
                }
            }
        }


        /// <exclude />
        public void ResetVariation() => _Variations.Clear();


        /// <exclude />
        public void ClearBlood() => IsBloodied = false;


        /// <exclude />
        public override void Face(Vector3 position) => base.Face(position);

        #endregion
    }
}
