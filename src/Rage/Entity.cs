using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Rage
{
    /// <summary>
    /// Descriptor for an emergency light instance found in an <see cref="EmergencyLighting"/> collection.
    /// </summary>
    public class EmergencyLight
    {
        /// <summary>
        /// An arbitrary rotation delta.
        /// </summary>
        public float RotationDelta   { get; set; }

        /// <summary>
        /// The starting rotation.
        /// </summary>
        public float RotationStart   { get; set; }

        /// <summary>
        /// The speed of rotation.
        /// </summary>
        public float RotationSpeed   { get; set; }

        /// <summary>
        /// The rotation sequence.
        /// </summary>
        public string RotationSequence { get; set; }
 
        /// <summary>
        /// Unsigned 32-bit representation of the
        /// rotation sequence.
        /// </summary>
        public uint RotationSequenceRaw { get; set; }


        /// <summary>
        /// Rotation delta multiples.
        /// </summary>
        public byte RotationMultiples { get; set; }

        /// <summary>
        /// Whether or not the rotation should be reversed.
        /// </summary>
        public bool RotationDirection { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Whether or not the rotation should be changed with according to song BPM.
        /// </summary>
        public bool RotationSynchronizeToBpm { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }


        /// <summary>
        /// An arbitrary flashiness delta.
        /// </summary>
        public float FlashinessDelta { get; set; }

        /// <summary>
        /// The starting flashiness.
        /// </summary>
        public float FlashinessStart { get; set; }

        /// <summary>
        /// The speed of flashiness.
        /// </summary>
        public float FlashinessSpeed { get; set; }

        /// <summary>
        /// The flashiness sequence.
        /// </summary>
        public string FlashinessSequence { get; set; }

        /// <summary>
        /// Unsigned 32-bit representation of the
        /// flashiness sequence.
        /// </summary>
        public uint FlashinessSequenceRaw { get; set; }


        /// <summary>
        /// Flash delta multiples.
        /// </summary>
        public byte FlashinessMultiples { get; set; }

        /// <summary>
        /// Whether or not the flash should be reversed.
        /// </summary>
        public bool FlashinessDirection { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Whether or not the flash should be changed with according to song BPM.
        /// </summary>
        public bool FlashinessSynchronizeToBpm { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }


        /// <summary>
        /// The corona intensity, where a corona is the
        /// outer part of a light bulb.
        /// </summary>
        public float CoronaIntensity { get; set; }

        /// <summary>
        /// The corona size, where a corona is the
        /// outer part of a light bulb.
        /// </summary>
        public float CoronaSize { get; set; }

        /// <summary>
        /// The apparent distance how far the bulb will be offset
        /// towards its direct target.
        /// </summary>
        public float CoronaPull { get; set; }

        /// <summary>
        /// Whether or not the corona light is always facing the camera.
        /// </summary>
        public bool CoronaFaceCamera { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }


        /// <summary>
        /// The color of the light.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// The intensity, or brightness of the light.
        /// </summary>
        public float Intensity { get; set; }

        /// <summary>
        /// The group of lights that this light belongs to.
        /// </summary>
        public byte LightGroup { get; set; }

        /// <summary>
        /// Whether or not this light will rotate.
        /// </summary>
        public bool Rotate { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Whether or not this light will scale.
        /// </summary>
        public bool Scale { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// The factor used to scale this light.
        /// </summary>
        public byte ScaleFactor { get; set; }

        /// <summary>
        /// Whether or not this light will flash.
        /// </summary>
        public bool Flash { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Whether or not this light will be included.
        /// </summary>
        public bool Light { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Whether or not this light will be a spot light.
        /// </summary>
        public bool SpotLight { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Whether or not this light will cast shadows.
        /// </summary>
        public bool CastShadows { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }


        /// <summary>
        /// A light knows its container and its slot. Only this assembly creates lights, and each
        /// container makes exactly MaxLights of them, one per slot.
        /// </summary>
        internal EmergencyLight(EmergencyLighting emergencyLighting, int lightIndex) => (EmergencyLighting, Index) = (emergencyLighting, lightIndex);

        internal EmergencyLighting EmergencyLighting { get; }

        /// <summary>
        /// The light's slot in its container's Lights array, 0 to MaxLights - 1.
        /// </summary>
        internal int Index { get; }
    }


    /// <summary>
    /// An emergency lighting container.
    /// </summary>
    /// <seealso cref="Get(bool,bool)"/>
    /// <seealso cref="GetByName(string)"/>
    public sealed class EmergencyLighting : IEquatable<EmergencyLighting>
    {
        /// <summary>
        /// Gets or sets the identifier, or key.
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The maximum number of lights each instance can have.
        /// </summary>
        public static int MaxLights => 20;

        /// <summary>
        /// Gets or sets the time multiplier applied to all light-sequence calculations.
        /// </summary>
        public float TimeMultiplier { get; set; }

        /// <summary>
        /// Gets or sets the max light falloff.
        /// </summary>
        public float LightFalloffMax { get; set; }

        /// <summary>
        /// Gets or sets the light falloff exponent.<para/>
        /// Refer to <see cref="LightFalloffMax"/> for more details.
        /// </summary>
        public float LightFalloffExponent { get; set; }

        /// <summary>
        /// Gets or sets the light inner cone angle.<para/>
        /// An attribute for spot lights.
        /// </summary>
        public float LightInnerConeAngle { get; set; }

        /// <summary>
        /// Gets or sets the light outer cone angle.<para/>
        /// An attribute for spot lights.
        /// </summary>
        public float LightOuterConeAngle { get; set; }

        /// <summary>
        /// Gets or sets the light offset.
        /// </summary>
        public float LightOffset { get; set; }

        /// <summary>
        /// Gets or sets the texture hash for emergency lighting instances.
        /// </summary>
        public uint TextureHash { get; set; }

        /// <summary>
        /// Gets or sets the sequencer's current Beats-Per-Minute, or BPM (used for calculating sequences based on music).
        /// </summary>
        public uint SequencerBpm { get; set; }


        /// <summary>
        /// Gets or sets the sequence of sequences for a left-hand head-light.
        /// </summary>
        public string LeftHeadLightSequence { get; set; }

        /// <summary>
        /// Gets or sets the sequence of sequences for a right-hand head-light.
        /// </summary>
        public string RightHeadLightSequence { get; set; }

        /// <summary>
        /// Gets or sets the sequence of sequences for a left-hand tail-light.
        /// </summary>
        public string LeftTailLightSequence { get; set; }

        /// <summary>
        /// Gets or sets the sequence of sequences for a right-hand tail-light.
        /// </summary>
        public string RightTailLightSequence { get; set; }
 

        /// <summary>
        /// Gets or sets the unsigned 32-bit representation
        /// of the sequence of sequences for a left-hand head-light.
        /// </summary>
        public uint LeftHeadLightSequenceRaw { get; set; }

        /// <summary>
        /// Gets or sets the unsigned 32-bit representation
        /// of the sequence of sequences for a right-hand head-light.
        /// </summary>
        public uint RightHeadLightSequenceRaw { get; set; }

        /// <summary>
        /// Gets or sets the unsigned 32-bit representation
        /// of the sequence of sequences for a left-hand tail-light.
        /// </summary>
        public uint LeftTailLightSequenceRaw { get; set; }

        /// <summary>
        /// Gets or sets the unsigned 32-bit representation
        /// of the sequence of sequences for a right-hand tail-light.
        /// </summary>
        public uint RightTailLightSequenceRaw { get; set; }


        /// <summary>
        /// Gets or sets the multiplier for <see cref="LeftHeadLightSequence"/> properties.
        /// </summary>
        public byte LeftHeadLightMultiples { get; set; }

        /// <summary>
        /// Gets or sets the multiplier for <see cref="RightHeadLightSequence"/> properties.
        /// </summary>
        public byte RightHeadLightMultiples { get; set; }

        /// <summary>
        /// Gets or sets the multiplier for <see cref="LeftTailLightSequence"/> properties.
        /// </summary>
        public byte LeftTailLightMultiples { get; set; }

        /// <summary>
        /// Gets or sets the multiplier for <see cref="RightTailLightSequence"/> properties.
        /// </summary>
        public byte RightTailLightMultiples { get; set; }


        /// <summary>
        /// Gets or sets whether real lights, which are lights that affect other objects
        /// and the area around them, should be used.
        /// </summary>
        public bool UseRealLights { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }


        /// <summary>
        /// An array of lights contained in an emergency lighting instance.
        /// </summary>
        public EmergencyLight[] Lights { get; }


        /// <summary>
        /// Gets emergency lighting containers loaded in memory, built-in or custom.
        /// </summary>
        /// <param name="builtIn">Include built-in containers.</param>
        /// <param name="custom">Include custom containers.</param>
        /// <returns>An array of <see cref="EmergencyLighting"/>.</returns>
        public static EmergencyLighting[] Get([MarshalAs(UnmanagedType.U1)] bool builtIn, [MarshalAs(UnmanagedType.U1)] bool custom) { lock (All) return All.FindAll(els => els.IsBuiltIn() ? builtIn : custom).ToArray(); }

        /// <summary>
        /// Gets an emergency lighting container by name.
        /// </summary>
        /// <param name="name">The name of the container.</param>
        /// <returns>A loaded emergency lighting instance.</returns>
        public static EmergencyLighting GetByName(string name) { lock (All) return All.Find(els => els.Name == name); }


        /// <summary>
        /// Creates a new clone of this emergency lighting container instance.
        /// </summary>
        /// <param name="name">The name to assign to the new clone.</param>
        /// <returns>A new <see cref="EmergencyLighting"/> instance loaded into memory.</returns>
        public EmergencyLighting Clone(string name) => new EmergencyLighting(this) { Name = name };

        /// <summary>
        /// Creates a new clone of this emergency lighting container instance.
        /// </summary>
        /// <returns>A new <see cref="EmergencyLighting"/> instance loaded into memory.</returns>
        public EmergencyLighting Clone() => Clone(Name);

        /// <summary>
        /// Deletes the instance from memory.
        /// </summary>
        public void Delete() { if (IsBuiltIn()) throw new InvalidOperationException($"{Name} is built into the game."); lock (All) All.Remove(this); }

        /// <summary>
        /// Specifies whether this instance is valid.
        /// </summary>
        /// <returns>Yes, or no.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsValid() { lock (All) return All.Contains(this); }

        /// <summary>
        /// Specifies whether this instance is a built-in container.
        /// </summary>
        /// <returns>Yes, or no.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsBuiltIn() => _BuiltIn;

        /// <summary>
        /// Specifies whether this emergency light container instance is equal to another object.
        /// </summary>
        /// <param name="obj">An object to compare for equality.</param>
        /// <returns>Whether or not the instances are equal.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool Equals(object obj) => Equals(obj as EmergencyLighting);

        /// <summary>
        /// Specifies whether this emergency light container instance is equal to another <see cref="EmergencyLighting"/>.
        /// </summary>
        /// <param name="other">An instance of an emergency light object to compare for equality.</param>
        /// <returns>Whether or not the instances are equal.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(EmergencyLighting other) => other is not null && other.Id == Id;

        /// <summary>
        /// The hash is the Id, matching Equals, which compares only Id; two containers with the
        /// same Id are equal whatever their settings. Ids above int.MaxValue cast to negative
        /// numbers, which is still a valid hash.
        /// </summary>
        public sealed override int GetHashCode() => (int)Id;

        /// <summary>
        /// Defined through == so the two operators always agree.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(EmergencyLighting left, EmergencyLighting right) => !(left == right);

        /// <summary>
        /// Null on both sides is equal and null on one side is not; Equals is never called on a
        /// null left operand.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(EmergencyLighting left, EmergencyLighting right) => left is null ? right is null : left.Equals(right);

        /// <summary>
        /// Built-in containers come only through here and still get an Id and a place in All
        /// through this(). The address is not stored.
        /// </summary>
        internal EmergencyLighting(IntPtr address) : this() => _BuiltIn = true;

        /// <summary>
        /// Every container created and not deleted, built-in or custom. Get, GetByName, IsValid,
        /// Delete and the constructor all lock on this list.
        /// </summary>
        private static readonly System.Collections.Generic.List<EmergencyLighting> All = new System.Collections.Generic.List<EmergencyLighting>();
        /// <summary>
        /// Last Id given out. The constructor hands out 1 first, so it never gives 0, and Ids are
        /// not reused after Delete. It changes only under the lock on All.
        /// </summary>
        private static uint _LastId;
        /// <summary>
        /// Readonly and set only by the address constructor, so a container never changes between
        /// built-in and custom; clones are never built-in.
        /// </summary>
        private readonly bool _BuiltIn;

        /// <summary>
        /// Runs before the type is first used, so Get and GetByName always see the built-in
        /// containers. Names are upper-cased invariantly, and GetByName compares with ==, so those
        /// containers are found only by their upper-case name.
        /// </summary>
        static EmergencyLighting()
        {
            // The game's own lightings: one for each model with a siren, by the model's name.
            foreach (GTA5.ModelInfo model in GTA5.ModelList.Models)
            {
                // Discarding the instance keeps it: the constructor has already added it to All.
                if (model.Has("siren")) _ = new EmergencyLighting(IntPtr.Zero) { Name = model.Name.ToUpperInvariant(), TimeMultiplier = 1f, SequencerBpm = 120 };
            }
        }
        /// <summary>
        /// A clone gets a fresh Id and its own lights through this(), then takes every other
        /// readable and writable public setting of the template and of each of its lights.
        /// templateEls must not be null.
        /// </summary>
        public EmergencyLighting(EmergencyLighting templateEls) : this()
        {
            // Lights is get-only, so it is skipped and the clone keeps its own array; the lights
            // are copied one by one below.
            CopySettings(templateEls, this);
            // Both arrays always hold MaxLights entries. Each light keeps its own
            // EmergencyLighting and Index, as those are get-only and so skipped.
            for (int i = 0; i < MaxLights; i++) CopySettings(templateEls.Lights[i], Lights[i]);
        }

        /// <summary>
        /// Copies every public setting of one object to another of its type.
        /// </summary>
        private static void CopySettings(object from, object to)
        {
            // GetProperties with no flags lists public properties, static ones included; the
            // static ones here have no setter and are skipped.
            foreach (var property in from.GetType().GetProperties())
            {
                // Indexers are skipped because SetValue without index arguments would throw. Id is
                // skipped so a clone never shares the template's Id and so never equals it.
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 && property.Name != nameof(Id)) property.SetValue(to, property.GetValue(from));
            }
        }
        public EmergencyLighting()
        {
            // Taking the Id and joining All under one lock means two threads never get the same
            // Id.
            lock (All)
            {
                Id = ++_LastId;
                All.Add(this);
            }

            // Exactly MaxLights (20) lights, slots 0 to 19, each bound to this container.
            Lights = new EmergencyLight[MaxLights];
            for (int i = 0; i < MaxLights; i++) Lights[i] = new EmergencyLight(this, i);
        }
    }

    /// <summary>
    /// Flags combine with |. Bits 2, 5 to 7, 10 to 16 and 21 have no name here.
    /// </summary>
    [Flags]
    public enum EnterVehicleFlags : uint
    {
        /// <summary>No flags provided.</summary>
        None                            = 0,

        ResumeIfInterrupted             = (1 << 0),

        WarpTo                          = (1 << 1),

        AllowJacking                    = (1 << 3),

        WarpIn                          = (1 << 4),

        DoNotCloseDoor                  = (1 << 8),

        WarpIfDoorIsBlocked             = (1 << 9),

        /// <summary>
        /// 0x20000 is 1 &lt;&lt; 17; the hex values below continue at bits 18, 19, 20, 22 and 23.
        /// </summary>
        EnterFromDefaultSide            = 0x20000,

        /// <summary>
        /// Default side and opposite side are separate bits; nothing in the type stops both being
        /// set together.
        /// </summary>
        EnterFromOppositeSide           = 0x40000,

        /// <summary>Same as <see cref="DoNotEnter"/>.</summary>
        [Obsolete("Use DoNotEnter instead.", true)]
        AbortAfterOpeningDoor           = 0x80000,

        /// <summary>
        /// Same value as the obsolete AbortAfterOpeningDoor. That member is an error-level
        /// Obsolete, so source naming it fails to compile, and ToString of 0x80000 may give either
        /// name.
        /// </summary>
        DoNotEnter                      = 0x80000,

        DisableSeatShuffling            = 0x100000,

        WarpIfDoorAndShuffleIsBlocked   = 0x400000,

        DoNotJackAnyone                 = 0x800000
    }

    /// <summary>
    /// Represents a pooled entity with a physical presence in the game world.
    /// </summary>
    [Serializable]
    public abstract class Entity : IHandleable, IAddressable, ISpatial, IRotatable, IDeletable, IPersistable, IRenderable, IVisual
    {
        /// <summary>
        /// The handle is set and registered with the pool provider first: IsValid, and every access
        /// through Checked, compares the pool's entry for Handle with this instance, so the entity
        /// counts as valid only after this.
        /// </summary>
        internal Entity(PoolHandle handle)
        {
            Handle = handle;
            Game.EntityPoolProvider.Add(handle, this);
            // With no current fiber or plugin, the entity is not put in any cleanup list.
            GameFiber.Current?.Plugin?.CleanupManager.Add(this);
            // Records the current plugin, or null, as Creator; the getter is true only when asked
            // from that same plugin.
            CreatedByTheCallingPlugin = true;
        }

        /// <summary>
        /// Own position and rotation, used only while there is no valid parent; otherwise the
        /// getters compute from the parent. Detach copies the computed values back here so the
        /// entity stays where it was.
        /// </summary>
        private Vector3 _Position;
        private Rotator _Rotation;

        /// <summary>
        /// Gets the plugin that created this entity, if any.
        /// </summary>
        internal Plugin Creator { get; private set; }

        /// <summary>
        /// Gets the entity that this one is attached to, if any, and the offset and rotation from it, in its axes.
        /// </summary>
        internal Entity AttachedTo { get; private set; }

        /// <summary>
        /// Already includes the bone's offset when AttachTo was given a bone the parent has, so
        /// Position adds it straight in the parent's axes.
        /// </summary>
        internal Vector3 AttachOffset { get; private set; }

        /// <summary>
        /// Relative to the parent: the world rotation is the parent's orientation times this, the
        /// parent's turn applied on the left.
        /// </summary>
        internal Rotator AttachRotation { get; private set; }

        /// <summary>
        /// Gets this entity, if it is still in the world; otherwise throws.
        /// </summary>
        private Entity Checked => IsValid() ? this : throw new Exceptions.InvalidHandleableException(this);

        /// <summary>
        /// Turns a vector from this entity's axes (X to its right, Y to its front, Z up) to the world's.
        /// </summary>
        private Vector3 Rotate(Vector3 local) => Orientation.Rotate(local);

        /// <summary>
        /// One generator shared by every entity kind; System.Random is not thread-safe, so each use
        /// locks on it.
        /// </summary>
        private protected static readonly Random Random = new Random();

        /// <summary>
        /// Picks at random one of the game's models of a kind that a predicate accepts.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="modelPredicate"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="modelPredicate"/> did not match any model.</exception>
        internal static Model PickModel(Predicate<Model> modelPredicate, Predicate<Model> kind)
        {
            // kind must not be null either; only modelPredicate is checked.
            if (modelPredicate == null) throw new ArgumentNullException(nameof(modelPredicate));
            // kind is tested first, so modelPredicate only sees models of the right kind.
            Model[] models = Array.FindAll(Model.Models, model => kind(model) && modelPredicate(model));
            // With no match this throws rather than returning a default model; with 3 matches each
            // index from 0 to 2 is equally likely.
            lock (Random) return models.Length > 0 ? models[Random.Next(models.Length)] : throw new ArgumentException("The model predicate did not match any model.", nameof(modelPredicate));
        }

        /// <summary>
        /// Gets the model that the calling plugin names as its default of a kind, or else one of the game's models of that kind.
        /// </summary>
        internal static Model DefaultModel(Func<Attributes.PluginAttribute, string> pluginDefault, Predicate<Model> kind)
        {
            // No current fiber, no plugin, or a null name from the plugin all fall back to a
            // random model of the kind.
            string name = GameFiber.Current?.Plugin is Plugin plugin ? pluginDefault(plugin.Attribute) : null;
            // The named model is not checked against kind here; Place does that.
            return name != null ? new Model(name) : PickModel(model => true, kind);
        }

        /// <summary>
        /// Places this new entity in the world with its model, or takes it out again and throws when the model is not of its kind.
        /// </summary>
        internal void Place(Model model, Vector3 position, float heading, Predicate<Model> kind)
        {
            // The entity is already registered in the pool by now, so on a wrong model it must be
            // deleted here or it would stay there.
            if (!kind(model))
            {
                Delete();
                throw new ArgumentException($"{model} is not a model of a {GetType().Name}.", nameof(model));
            }

            // Position and Heading go through Checked and throw if the entity has been removed
            // meanwhile.
            Model = model;
            Position = position;
            Heading = heading;
        }

        /// <summary>
        /// Creates an entity in the world under a new handle of the game.
        /// </summary>
        protected Entity() : this(Game.EntityPoolProvider.NewHandle())
        {
        }

        /// <summary>
        /// Converts a position in the game world to one relative to this entity: X to its right, Y to its front and Z up.
        /// </summary>
        /// <param name="position">The position in the game world.</param>
        public Vector3 WorldToLocal(Vector3 position)
        {
            Vector3 offset = position - Position;
            // Projects the offset onto the entity's right, forward and up axes, undoing
            // GetOffsetPosition when those axes are unit length and at right angles: a point 3
            // ahead and 1 to the right gives (1, 3, 0).
            return new Vector3(Vector3.Dot(offset, RightVector), Vector3.Dot(offset, ForwardVector), Vector3.Dot(offset, UpVector));
        }

        /// <summary>
        /// The <see cref="PoolHandle"/> of this instance.
        /// When this instance is disposed, this handle will become disassociated with any underlying native object.<para/>
        /// However, if the underlying native object later becomes reassociated with a new <see cref="PoolHandle"/> by being restored from a previous save,
        /// the original <see cref="PoolHandle"/> obtained when this instance was first created will also be restored.<para/>
        /// Use <see cref="MakePersistent"/> to prevent the object from being garbage-collected once all references to it are no longer alive,
        /// and to prevent it from being cleaned up between save-game boundaries.
        /// </summary>
        public virtual PoolHandle Handle { get; protected set; }

        /// <summary>
        /// The memory address for this entity instance.
        /// </summary>
        public virtual IntPtr MemoryAddress => Native.Functions.GetEntityAddress(Handle);

        /// <summary>
        /// Associated data for this entity, if any.
        /// </summary>
        public object Metadata { get; } = new System.Dynamic.ExpandoObject();

        /// <summary>
        /// Whether this entity is dead.
        /// </summary>
        public bool IsDead { [return: MarshalAs(UnmanagedType.U1)] get => Health < (this is Ped ped ? ped.FatalInjuryHealthThreshold : 1f); }

        /// <summary>
        /// Whether this entity is alive.
        /// </summary>
        public bool IsAlive { [return: MarshalAs(UnmanagedType.U1)] get => !IsDead; }

        /// <summary>
        /// Whether this entity is invincible.
        /// </summary>
        [Obsolete("Use IsInvincible instead. This property will be removed in an update.", true)]
        public bool Invincible { [param: MarshalAs(UnmanagedType.U1)] set => IsInvincible = value; }

        /// <summary>
        /// Whether this entity is invincible.
        /// </summary>
        public bool IsInvincible { [param: MarshalAs(UnmanagedType.U1)] set; internal get; }

        /// <summary>
        /// Gets or sets the model for this instance.
        /// </summary>
        public virtual Model Model { get; set; }

        /// <summary>
        /// Gets or sets the position of this instance's center axes.
        /// </summary>
        public virtual Vector3 Position { get => AttachedTo is Entity parent && parent.IsValid() ? parent.GetOffsetPosition(AttachOffset) : Checked._Position; set => Checked._Position = value; }

        /// <summary>
        /// Gets or sets the quaternion of this instance.
        /// </summary>
        [Obsolete("Use Orientation instead. This property will be removed in a future update.", true)]
        public virtual Quaternion Quaternion { get => Orientation; set => Orientation = value; }

        /// <summary>
        /// Gets or sets the orientation in the game world for this instance.
        /// </summary>
        public virtual Quaternion Orientation { get => Rotation.ToQuaternion(); set => Rotation = value.ToRotation(); }
 
        /// <summary>
        /// Gets or sets the spatial rotation of this instance.
        /// </summary>
        public virtual Rotator Rotation { get => AttachedTo is Entity parent && parent.IsValid() ? (parent.Orientation * AttachRotation.ToQuaternion()).ToRotation() : Checked._Rotation; set => Checked._Rotation = value; }

        /// <summary>
        /// Gets or sets the direction this instance is facing in the game world.
        /// </summary>
        public virtual Vector3 Direction { get => Rotation.ToVector(); set => Rotation = value.ToRotator(); }

        /// <summary>
        /// Gets a vector pointing in the forward direction of this instance's <see cref="Orientation"/>, relative to the game world.
        /// </summary>
        public Vector3 ForwardVector => Direction;

        /// <summary>
        /// Gets a vector pointing in the right direction of this instance's <see cref="Orientation"/>, relative to the game world.
        /// </summary>
        public Vector3 RightVector => Rotate(new Vector3(1f, 0f, 0f));

        /// <summary>
        /// Gets a vector pointing in the upward direction of this instance's <see cref="Orientation"/>, relative to the game world.
        /// </summary>
        public Vector3 UpVector => Rotate(new Vector3(0f, 0f, 1f));

        /// <summary>
        /// Gets or sets the angle in degrees this instance is facing in relative to the game world.
        /// </summary>
        public virtual float Heading { get => (Rotation.Yaw % 360f + 360f) % 360f; set => Rotation = new Rotator(Rotation.Pitch, Rotation.Roll, value); }

        /// <summary>
        /// Gets or sets the velocity of this instance.
        /// </summary>
        public Vector3 Velocity { get; set; }

        /// <summary>
        /// Gets or sets the angular velocity of this instance.
        /// </summary>
        public Rotator AngularVelocity { get; set; }

        /// <summary>
        /// Gets the speed at which this instance is moving in the game world.
        /// </summary>
        public float Speed => Velocity.Length();

        /// <summary>
        /// Gets or sets whether this instance is persistent.
        /// </summary>
        public virtual bool IsPersistent { [param: MarshalAs(UnmanagedType.U1)] set; [return: MarshalAs(UnmanagedType.U1)] get; }


        /// <summary>
        /// Gets or sets the health of this instance.
        /// </summary>
        public int Health { get; set; } = 200;

        /// <summary>
        /// Gets or sets the maximum number of health points this entity can have.
        /// </summary>
        public int MaxHealth { get; set; } = 200;


        /// <summary>
        /// Gets or sets whether this instance is visible.
        /// </summary>
        public virtual bool IsVisible { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; } = true;

        /// <summary>
        /// Controls whether this instance has its position frozen.
        /// </summary>
        public bool IsPositionFrozen { [param: MarshalAs(UnmanagedType.U1)] set; internal get; }

        /// <summary>
        /// Gets whether this instance is in water.
        /// </summary>
        public bool IsInWater { [return: MarshalAs(UnmanagedType.U1)] get => false; }

        /// <summary>
        /// Gets the submersion level of this instance.
        /// </summary>
        public float SubmersionLevel => 0f;

        /// <summary>
        /// Gets whether this instance is off the ground.
        /// </summary>
        public bool IsInAir { [return: MarshalAs(UnmanagedType.U1)] get => HeightAboveGround > Height; }

        /// <summary>
        /// Gets the altitude this instance is above the ground.
        /// </summary>
        public float HeightAboveGround => Position.Z;

        /// <summary>
        /// Gets whether this instance is within the player's view.
        /// </summary>
        public bool IsOnScreen { [return: MarshalAs(UnmanagedType.U1)] get => World.Project(Position, out Vector2 screen, out _) && screen.X >= 0f && screen.Y >= 0f && screen.X < Game.Resolution.Width && screen.Y < Game.Resolution.Height; }

        /// <summary>
        /// Gets whether this instance is rendered.
        /// </summary>
        public bool IsRendered { [return: MarshalAs(UnmanagedType.U1)] get => IsVisible && Opacity > 0f && IsOnScreen; }

        /// <summary>
        /// Gets or sets whether this instance is burning.
        /// </summary>
        public bool IsOnFire { [return: MarshalAs(UnmanagedType.U1)] get => Array.Exists(World.GetAllFires(), fire => fire.ParentEntity == this); [param: MarshalAs(UnmanagedType.U1)] set => World.SetOnFire(this, value); }

        /// <summary>
        ///  Gets or sets how opaque this instance is.
        /// </summary>
        public float Opacity { get; set; } = 1f;

        /// <summary>
        /// Controls whether this instance needs collision.
        /// </summary>
        public bool NeedsCollision { [param: MarshalAs(UnmanagedType.U1)] set; internal get; }


        /// <summary>
        /// Gets the width of this instance.
        /// </summary>
        public float Width => Model.Info?.Width ?? 0f;

        /// <summary>
        /// Gets the length of this instance.
        /// </summary>
        public float Length => Model.Info?.Length ?? 0f;

        /// <summary>
        /// Gets the height of this instance.
        /// </summary>
        public float Height => Model.Info?.Height ?? 0f;

        /// <summary>
        /// Gets the position in front of of this instance relative to its position in the world.
        /// </summary>
        public Vector3 FrontPosition => GetOffsetPositionFront(Length / 2f);

        /// <summary>
        /// Gets the position behind this instance relative to its position in the world.
        /// </summary>
        public Vector3 RearPosition => GetOffsetPositionFront(-Length / 2f);

        /// <summary>
        /// Gets the position to the left of this instance relative to its position in the world.
        /// </summary>
        public Vector3 LeftPosition => GetOffsetPositionRight(-Width / 2f);

        /// <summary>
        /// Gets the position to the right of this instance relative to its position in the world.
        /// </summary>
        public Vector3 RightPosition => GetOffsetPositionRight(Width / 2f);

        /// <summary>
        /// Gets the position above of this instance relative to its position in the world.
        /// </summary>
        public Vector3 AbovePosition => GetOffsetPositionUp(Height / 2f);

        /// <summary>
        /// Gets the position beneath of this instance relative to its position in the world.
        /// </summary>
        public Vector3 BelowPosition => GetOffsetPositionUp(-Height / 2f);


        /// <summary>
        /// Gets or sets whether gravity is disabled for this instance.
        /// </summary>
        public bool IsGravityDisabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Gets whether this instance is upside-down.
        /// </summary>
        public bool IsUpsideDown { [return: MarshalAs(UnmanagedType.U1)] get => UpVector.Z < 0f; }

        /// <summary>
        /// Sets whether this instance can suffer damage.
        /// </summary>
        public bool CanBeDamaged { [param: MarshalAs(UnmanagedType.U1)] set; internal get; } = true;


        /// <summary>
        /// Gets or sets whether this instance can collide physically.
        /// </summary>
        public bool IsCollisionEnabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; } = true;

        /// <summary>
        /// Gets or sets the specified <see cref="Entity"/> to disregard during collision.
        /// </summary>
        public Entity CollisionIgnoredEntity { get; set; }

        /// <summary>
        /// Gets whether this instance has been damaged by a <see cref="Ped"/>.
        /// </summary>
        public bool HasBeenDamagedByAnyPed { [return: MarshalAs(UnmanagedType.U1)] get; internal set; }

        /// <summary>
        /// Gets whether this instance has been damaged by a <see cref="Vehicle"/>.
        /// </summary>
        public bool HasBeenDamagedByAnyVehicle { [return: MarshalAs(UnmanagedType.U1)] get; internal set; }

        /// <summary>
        /// Gets whether this instance has been damaged by an object.
        /// </summary>
        public bool HasBeenDamagedByAnyObject { [return: MarshalAs(UnmanagedType.U1)] get; internal set; }

        /// <summary>
        /// Gets or sets whether collisions are recorded for this instance.
        /// </summary>
        public bool IsRecordingCollisions { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }


        /// <summary>
        /// Gets or sets whether this instance is resistant to damage from bullets.
        /// </summary>
        public bool IsBulletProof { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Gets or sets whether this instance is resistant to damage from fire.
        /// </summary>
        public bool IsFireProof { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Gets or sets whether this instance is resistant to damage from explosions.
        /// </summary>
        public bool IsExplosionProof { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Gets or sets whether this instance is resistant to damage from collision.
        /// </summary>
        public bool IsCollisionProof { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Gets or sets whether this instance is resistant to damage from melee attacks.
        /// </summary>
        public bool IsMeleeProof { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }


        /// <summary>
        /// Gets whether this instance was created by the calling plugin.
        /// </summary>
        public bool CreatedByTheCallingPlugin { [return: MarshalAs(UnmanagedType.U1)] get => Creator != null && Creator == GameFiber.Current?.Plugin; [param: MarshalAs(UnmanagedType.U1)] protected set => Creator = value ? GameFiber.Current?.Plugin : null; }


        /// <summary>
        /// Determines whether the specified object instance is considered equal to the current object instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns><see langword="true"/> if the specified object instance is considered equal to the current instance; otherwise, <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(IHandleable obj) => obj is Entity entity && Equals(entity);

        /// <summary>
        /// Determines whether this <see cref="Entity"/> instance instance is considered equal to another instance of the same type.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns><see langword="true"/> if the specified instance is considered equal to the current entity instance; otherwise, <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(Entity obj) => obj is not null && obj.Handle == Handle;

        /// <summary>
        /// Determines whether the two instances provided are considered equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><see langword="true"/> if the specified instances are considered equal; otherwise, <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(Entity left, Entity right) => left is null ? right is null : left.Equals(right);

        /// <summary>
        /// Determines whether the two instances provided are not considered to be equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><see langword="true"/> if the specified instances are not considered equal; otherwise, <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(Entity left, Entity right) => !(left == right);


        /// <summary>
        /// Gets the most recent collision for this instance.
        /// </summary>
        /// <param name="position">The location of the collision, if any.</param>
        /// <param name="normal">The normal of the collision, if any.</param>
        /// <param name="materialName">The name of the material of the collision, if any.</param>
        /// <returns>Whether a collision was obtained.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetLastCollision(out Vector3 position, out Vector3 normal, out string materialName) { materialName = null; return GetLastCollision(out position, out normal); }

        /// <summary>
        /// Gets the most recent collision for this instance.
        /// </summary>
        /// <param name="position">The location of the collision, if any.</param>
        /// <param name="normal">The normal of the collision, if any.</param>
        /// <returns>Whether a collision was obtained.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetLastCollision(out Vector3 position, out Vector3 normal) { normal = default; return GetLastCollision(out position); }

        /// <summary>
        /// Gets the most recent collision for this instance.
        /// </summary>
        /// <param name="position">The location of the collision, if any.</param>
        /// <returns>Whether a collision was obtained.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetLastCollision(out Vector3 position) { position = default; return false; }


        /// <summary>
        /// Gets whether the specified <paramref name="entity"/> has damaged this instance.
        /// </summary>
        /// <param name="entity">The entity to check.</param>
        /// <returns><see langword="true"/> if the specified entity has damaged this instance; otherwise <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool HasBeenDamagedBy(Entity entity) { lock (_DamagedBy) return _DamagedBy.Contains(entity); }

        /// <summary>
        /// Every entity that has damaged this one, each held once and kept reachable as long as
        /// this entity is; readers and writers lock on the set itself.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<Entity> _DamagedBy = new System.Collections.Generic.HashSet<Entity>();

        /// <summary>
        /// Records that an entity has damaged this one.
        /// </summary>
        internal void DamagedBy(Entity culprit)
        {
            // A repeat culprit leaves the set unchanged; the flags below only ever go from false
            // to true.
            lock (_DamagedBy) _DamagedBy.Add(culprit);
            // An entity of none of the three kinds is still added to the set but sets no flag.
            if (culprit is Ped) HasBeenDamagedByAnyPed = true;
            else if (culprit is Vehicle) HasBeenDamagedByAnyVehicle = true;
            else if (culprit is Object) HasBeenDamagedByAnyObject = true;
        }


        /// <summary>
        /// Applies a force to this instance.
        /// </summary>
        /// <param name="force">The desired directional force (and its magnitude) to apply to this instance.</param>
        /// <param name="offset">The origin of the specified direction of force.</param>
        /// <param name="isForceRelative">Whether the specified <paramref name="force"/> is to be considered relative to this instance.</param>
        /// <param name="isOffsetRelative">Whether the specified <paramref name="offset"/> is to be considered relative to this instance.</param>
        public void ApplyForce(Vector3 force, Vector3 offset, [MarshalAs(UnmanagedType.U1)] bool isForceRelative, [MarshalAs(UnmanagedType.U1)] bool isOffsetRelative) => Velocity += isForceRelative ? Rotate(force) : force;


        /// <summary>
        /// Gets whether this instance is touching the specified <paramref name="entity"/>.
        /// </summary>
        /// <param name="entity">The specified <see cref="Entity"/> to compare.</param>
        /// <returns><see langword="true"/> if this instance is touching the specified entity; otherwise, <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsTouching(Entity entity) => DistanceTo(entity) <= (new Vector3(Width, Length, Height).Length() + new Vector3(entity.Width, entity.Length, entity.Height).Length()) / 2f;

        /// <summary>
        /// Attaches this instance to the specified <paramref name="entity"/>.
        /// </summary>
        /// <param name="entity">The specified <see cref="Entity"/> to attach to.</param>
        /// <param name="boneIndex">The skeletal bone index to attach to.</param>
        /// <param name="offset">The position to attach this instance to the specified <paramref name="boneIndex"/>.</param>
        /// <param name="rotation">The spatial rotation to attach this instance to the specified <paramref name="boneIndex"/> with.</param>
        public void AttachTo(Entity entity, int boneIndex, Vector3 offset, Rotator rotation) => (AttachedTo, AttachOffset, AttachRotation) = (entity, entity.HasBone(boneIndex) ? entity.BoneOffset(boneIndex) + offset : offset, rotation);

        /// <summary>
        /// Detaches this instance from its parent entity, if any.
        /// </summary>
        public void Detach() => (_Position, _Rotation, AttachedTo) = (Position, Rotation, null);

        /// <summary>
        /// Returns the bone index for a given bone name.
        /// </summary>
        /// <param name="boneName">An existing bone name in this entity's model.</param>
        /// <returns>The bone index for this entity's model.</returns>
        public int GetBoneIndex(string boneName) => Array.FindIndex(Bones, bone => bone.Name == boneName);

        /// <summary>
        /// Gets the position of the specified <paramref name="boneIndex"/>.
        /// </summary>
        /// <param name="boneIndex">The skeletal bone index to get the position from.</param>
        /// <returns>The position of the given bone index for this entity.</returns>
        public Vector3 GetBonePosition(int boneIndex) => GetOffsetPosition(BoneOffset(boneIndex));
 
        /// <summary>
        /// Gets the position of the specified <paramref name="boneName"/>.
        /// </summary>
        /// <param name="boneName">An existing bone name in this entity's model.</param>
        /// <returns>The position of the specified bone for this entity.</returns>
        public Vector3 GetBonePosition(string boneName) => GetBonePosition(GetBoneIndex(boneName));

        /// <summary>
        /// Gets the axis directions of the specified bone in the world.
        /// </summary>
        /// <param name="boneIndex">A bone index of this entity's model.</param>
        /// <param name="right">The <see cref="Vector3"/> pointing right of the bone.</param>
        /// <param name="forward">The <see cref="Vector3"/> pointing forward of the bone.</param>
        /// <param name="up">The <see cref="Vector3"/> pointing up of the bone.</param>
        public void GetBoneAxes(int boneIndex, out Vector3 right, out Vector3 forward, out Vector3 up)
        {
            // The index is checked, but the axes returned are the entity's own, the same for every
            // bone. An unknown name gives index -1 from GetBoneIndex, so the name overloads throw
            // here.
            CheckBone(boneIndex);
            (right, forward, up) = (RightVector, ForwardVector, UpVector);
        }

        /// <summary>
        /// Gets the axis directions of the specified bone in the world.
        /// </summary>
        /// <param name="boneName">An existing bone name in this entity's model.</param>
        /// <param name="right">The <see cref="Vector3"/> pointing right of the bone.</param>
        /// <param name="forward">The <see cref="Vector3"/> pointing forward of the bone.</param>
        /// <param name="up">The <see cref="Vector3"/> pointing up of the bone.</param>
        public void GetBoneAxes(string boneName, out Vector3 right, out Vector3 forward, out Vector3 up) => GetBoneAxes(GetBoneIndex(boneName), out right, out forward, out up);

        /// <summary>
        /// Gets the <see cref="Quaternion"/> orientation of the specified bone in the world.
        /// </summary>
        /// <param name="boneIndex">A bone index of this entity's model.</param>
        /// <returns>The <see cref="Quaternion"/> of the specified bone in the world.</returns>
        public Quaternion GetBoneOrientation(int boneIndex) => GetBoneRotation(boneIndex).ToQuaternion();

        /// <summary>
        /// Gets the <see cref="Quaternion"/> orientation of the specified bone in the world.
        /// </summary>
        /// <param name="boneName">An existing bone name in this entity's model.</param>
        /// <returns>The <see cref="Quaternion"/> of the specified bone in the world.</returns>
        public Quaternion GetBoneOrientation(string boneName) => GetBoneOrientation(GetBoneIndex(boneName));

        /// <summary>
        /// Gets the <see cref="Rotator"/> orientation of the specified bone in the world.
        /// </summary>
        /// <param name="boneIndex">A bone index of this entity's model.</param>
        /// <returns>The <see cref="Rotator"/> of the specified bone in the world.</returns>
        public Rotator GetBoneRotation(int boneIndex)
        {
            // As with the axes, the index is checked and the entity's own rotation is returned for
            // any bone.
            CheckBone(boneIndex);
            return Rotation;
        }
 
        /// <summary>
        /// Gets the <see cref="Rotator"/> orientation of the specified bone in the world.
        /// </summary>
        /// <param name="boneName">An existing bone name in this entity's model.</param>
        /// <returns>The <see cref="Rotator"/> of the specified bone in the world.</returns>
        public Rotator GetBoneRotation(string boneName) => GetBoneRotation(GetBoneIndex(boneName));


        /// <summary>
        /// Determines whether this instance has the specified bone index.
        /// </summary>
        /// <param name="boneIndex">A bone index for this entity instance's model.</param>
        /// <returns><see langword="true"/> if this instance has the specified bone index; otherwise, <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool HasBone(int boneIndex) => boneIndex >= 0 && boneIndex < Bones.Length;

        /// <summary>
        /// Determines whether this instance has the specified bone name.
        /// </summary>
        /// <param name="boneName">A bone name for this entity instance's model.</param>
        /// <returns><see langword="true"/> if this instance has the specified bone name; otherwise, <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool HasBone(string boneName) => HasBone(GetBoneIndex(boneName));

        /// <summary>
        /// Gets the bones of this entity's model, a bone's index being its place here.
        /// </summary>
        internal (string Name, ushort Id, float X, float Y, float Z)[] Bones => Model.Info?.Bones ?? new (string, ushort, float, float, float)[0];

        /// <summary>
        /// Throws unless this entity's model has a bone of that index.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The model has no bone of that index, or the name given has no bone.</exception>
        private void CheckBone(int boneIndex)
        {
            // Bones is empty when the model has no Info, so every index throws then.
            if (!HasBone(boneIndex)) throw new ArgumentOutOfRangeException(nameof(boneIndex), boneIndex, $"{Model} has no bone of index {boneIndex}.");
        }

        /// <summary>
        /// Gets the offset of a bone of this entity's model from its origin, in its axes.
        /// </summary>
        private Vector3 BoneOffset(int boneIndex)
        {
            // Bone coordinates are in the entity's own axes; GetBonePosition turns them into world
            // space through GetOffsetPosition.
            CheckBone(boneIndex);
            var bone = Bones[boneIndex];
            return new Vector3(bone.X, bone.Y, bone.Z);
        }


        /// <summary>
        /// Makes this entity instance persistent.
        /// </summary>
        public virtual void MakePersistent() => IsPersistent = true;


        /// <summary>
        /// Attaches a blip to this entity instance.
        /// </summary>
        public Blip AttachBlip() => new Blip(this);

        /// <summary>
        /// Gets the attached <see cref="Blip"/> instance, if any.
        /// </summary>
        public Blip GetAttachedBlip() => GetAttachedBlips() is { Length: > 0 } blips ? blips[0] : null;

        /// <summary>
        /// Gets all attached blips, if any.
        /// </summary>
        public Blip[] GetAttachedBlips() => Array.FindAll(World.GetAllBlips(), blip => blip.Entity == this);


        /// <summary>
        /// Gets the offset of this instance to the specified global position in the world.
        /// </summary>
        /// <param name="position">The absolute global position to get the offset for.</param>
        /// <returns>The offset of <paramref name="position"/> relative to this instance.</returns>
        public Vector3 GetPositionOffset(Vector3 position) => WorldToLocal(position);

        /// <summary>
        /// Gets the absolute position of the provided offset from this entity's perspective.
        /// </summary>
        /// <param name="offset">The offset relative to this instance.</param>
        public Vector3 GetOffsetPosition(Vector3 offset) => Position + Rotate(offset);

        /// <summary>
        /// Gets the absolute position at the provided offset to the right of this entity.
        /// </summary>
        /// <param name="offset">The distance away from this entity's right based on its orientation.</param>
        public Vector3 GetOffsetPositionRight(float offset) => GetOffsetPosition(new Vector3(offset, 0f, 0f));

        /// <summary>
        /// Gets the absolute position at the provided offset to the front of this entity.
        /// </summary>
        /// <param name="offset">The distance away from this entity's front based on its orientation.</param>
        public Vector3 GetOffsetPositionFront(float offset) => GetOffsetPosition(new Vector3(0f, offset, 0f));

        /// <summary>
        /// Gets the absolute position at the provided offset above this entity.
        /// </summary>
        /// <param name="offset">The distance away from this entity's upward position based on its orientation.</param>
        public Vector3 GetOffsetPositionUp(float offset) => GetOffsetPosition(new Vector3(0f, 0f, offset));


        /// <summary>
        /// Forces transformation to the specified position.
        /// </summary>
        /// <param name="position">A new position to transport to.</param>
        public void SetPositionWithSnap(Vector3 position) => Position = position;

        /// <summary>
        /// Sets the X component of this entity's position.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetPositionX(float value) => Position = new Vector3(value, Position.Y, Position.Z);

        /// <summary>
        /// Sets the Y component of this entity's position.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetPositionY(float value) => Position = new Vector3(Position.X, value, Position.Z);

        /// <summary>
        /// Sets the Z component of this entity's position.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetPositionZ(float value) => Position = new Vector3(Position.X, Position.Y, value);

        /// <summary>
        /// Sets the X component of this entity's orientation.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetQuaternionX(float value) => Orientation = new Quaternion(value, Orientation.Y, Orientation.Z, Orientation.W);

        /// <summary>
        /// Sets the Y component of this entity's orientation.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetQuaternionY(float value) => Orientation = new Quaternion(Orientation.X, value, Orientation.Z, Orientation.W);

        /// <summary>
        /// Sets the Z component of this entity's orientation.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetQuaternionZ(float value) => Orientation = new Quaternion(Orientation.X, Orientation.Y, value, Orientation.W);

        /// <summary>
        /// Sets the W component of this entity's orientation.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetQuaternionW(float value) => Orientation = new Quaternion(Orientation.X, Orientation.Y, Orientation.Z, value);

        /// <summary>
        /// Sets the pitch of this entity's rotation.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetRotationPitch(float value) => Rotation = new Rotator(value, Rotation.Roll, Rotation.Yaw);

        /// <summary>
        /// Sets the roll of this entity's rotation.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetRotationRoll(float value) => Rotation = new Rotator(Rotation.Pitch, value, Rotation.Yaw);

        /// <summary>
        /// Sets the yaw of this entity's rotation.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void SetRotationYaw(float value) => Rotation = new Rotator(Rotation.Pitch, Rotation.Roll, value);


        /// <summary>
        /// Gets the distance between this instance and the provided position.
        /// </summary>
        /// <param name="position">The position to calculate the distance to.</param>
        public virtual float DistanceTo(Vector3 position) => Vector3.Distance(Position, position);

        /// <summary>
        /// Gets the distance between this instance and the provided entity's position.
        /// </summary>
        /// <param name="spatialObject">The target entity to calculate the distance to.</param>
        public virtual float DistanceTo(ISpatial spatialObject) => DistanceTo(spatialObject.Position);

        /// <summary>
        /// Gets the distance between this instance and the provided position, ignoring the distance
        /// on the Z axis.
        /// </summary>
        /// <param name="position">The position to calculate the distance to.</param>
        public virtual float DistanceTo2D(Vector3 position) => Vector3.Distance2D(Position, position);

        /// <summary>
        /// Gets the distance between this instance and the provided entity's position, ignoring the distance
        /// on the Z axis.
        /// </summary>
        /// <param name="spatialObject">The target entity to calculate the distance to.</param>
        public virtual float DistanceTo2D(ISpatial spatialObject) => DistanceTo2D(spatialObject.Position);


        /// <summary>
        /// Gets the travel distance to the provided position.
        /// </summary>
        /// <param name="position">The position to calculate the distance to.</param>
        /// <returns>The travel distance from <see cref="Position"/> to <paramref name="position"/>.</returns>
        public virtual float TravelDistanceTo(Vector3 position) => DistanceTo(position);

        /// <summary>
        /// Gets the travel distance to the provided <paramref name="spatialObject"/>.
        /// </summary>
        /// <param name="spatialObject">The target object to calculate the distance to.</param>
        /// <returns>The travel distance from <see cref="Position"/> to the position of <paramref name="spatialObject"/>.</returns>
        public virtual float TravelDistanceTo(ISpatial spatialObject) => DistanceTo(spatialObject);


        /// <summary>
        /// Instructs this instance to face the specified position.
        /// </summary>
        /// <param name="position">The position to face.</param>
        public virtual void Face(Vector3 position) => Heading = (position - Position).ToHeading();

        /// <summary>
        /// Instructs this instance to face the specified spatial object.
        /// </summary>
        /// <param name="spatialObject">The object to face.</param>
        public virtual void Face(ISpatial spatialObject) => Face(spatialObject.Position);

        /// <summary>
        /// Dismisses this instance.
        /// </summary>
        public virtual void Dismiss() => IsPersistent = false;


        /// <summary>
        /// Determines whether this entity instance is still valid.
        /// </summary>
        /// <returns><see langword="true"/> if the entity instance is still valid, otherwise <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsValid() => Game.EntityPoolProvider.Get(Handle) == (object)this;


        /// <summary>
        /// Deletes this entity instance from the world.<para/>
        /// Use <see cref="Dismiss"/> if you need the entity to be dismissed instead.
        /// </summary>
        public virtual void Delete()
        {
            // Blips and attached entities are dealt with before the handle is removed, while this
            // entity is still valid.
            foreach (Blip blip in GetAttachedBlips()) blip.Delete();

            // What is attached to this entity stays where it is.
            foreach (Entity child in World.GetAllEntities()) if (child.AttachedTo == this) child.Detach();
            // Removed last: children detached above while this entity was valid, so their Position
            // and Rotation were still computed from it. From here IsValid is false and any access
            // through Checked throws.
            Game.EntityPoolProvider.Remove(Handle);
        }


        /// <summary>
        /// Determines whether this entity instance is considered valid.
        /// </summary>
        /// <returns><see langword="true"/> if the entity instance is still valid, otherwise <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static implicit operator bool(Entity value) => value.Exists();
    }

    /// <summary>
    /// Method selection for a cover exit task.
    /// </summary>
    public enum ExitCoverTaskFlags
    {
        /// <summary>
        /// Plain choices, not bits: 3 is its own value, not 1 | 2.
        /// </summary>
        Simple = 1,
        AimAtPosition = 2,
        TowardsTarget = 3,
    }

    /// <summary>
    /// Defines the different types of explosions.
    /// </summary>
    public enum ExplosionType
    {
        /// <summary>
        /// Every value is set explicitly, so reordering members changes nothing but changing a
        /// number does.
        /// </summary>
        Grenade                 = 0,
        GrenadeLauncher         = 1,
        StickyBomb              = 2,
        Molotov                 = 3,
        Rocket                  = 4,
        TankShell               = 5,
        HiOctane                = 6,
        Car                     = 7,
        Plane                   = 8,
        PetrolPump              = 9,
        Bike                    = 10,
        Steam                   = 11,
        Flame                   = 12,
        WaterHydrant            = 13,
        GasCanister             = 14,
        Boat                    = 15,
        ShipDestroy             = 16,
        Truck                   = 17,
        Bullet                  = 18,
        SmokeGrenadeLauncher    = 19,
        SmokeGrenade            = 20,
        BzGasGrenade            = 21,
        Flare                   = 22,
        GasCanister2            = 23,
        Extinguisher            = 24,
        ProgrammableAR          = 25,
        Train                   = 26,
        Barrel                  = 27,
        Propane                 = 28,
        Blimp                   = 29,
        FlameExplode            = 30,
        Tanker                  = 31,
        PlaneRocket             = 32,
        VehicleBullet           = 33,
        GasTank                 = 34,
        BirdCrap                = 35,
        Railgun                 = 36,
        Blimp2                  = 37,
        Firework                = 38,
        Snowball                = 39,
        ProximityMine           = 40,
        Valkyrie                = 41,
        AirDefense              = 42,
        PipeBomb                = 43,
        VehicleMine             = 44,
        ExplosiveAmmo           = 45,
        APCShell                = 46,
        BombCluster             = 47,
        BombGas                 = 48,
        BombIncendiary          = 49,
        BombStandard            = 50,
        Torpedo                 = 51,
        TorpedoUnderwater       = 52,
        BombushkaCannon         = 53,
        BombClusterSecondary    = 54,
        HunterBarrage           = 55,
        HunterCannon            = 56,
        RogueCannon             = 57,
        MineUnderwater          = 58,
        OrbitalCannon           = 59,
        BombStandardWide        = 60,
        ExplosiveAmmoShotgun    = 61,
        Oppressor2Cannon        = 62,
        MortarKinetic           = 63,
        VehicleMineKinetic      = 64,
        VehicleMineEMP          = 65,
        VehicleMineSpike        = 66,
        VehicleMineSlick        = 67,
        VehicleMineTar          = 68,
        ScriptDrone             = 69,
        RayGun                  = 70,
        BuriedMine              = 71,
        ScriptMissile           = 72,
        RCTankRocket            = 73,
        BombWater               = 74,
        BombWaterSecondary      = 75,
        /// <summary>
        /// 76 to 80 have no member; such a value is not a defined ExplosionType and Enum.IsDefined
        /// is false for it.
        /// </summary>
        ScriptMissileLarge      = 81,
        SubmarineBig            = 82,
        EMPLauncherEMP          = 83,
        RailgunXmas3            = 84,
        BalancedCannons         = 85,
    }

    /// <summary>
    /// Represents a game-simulated fire.
    /// </summary>
    public class Fire : ISpatial, IDeletable
    {
        /// <summary>
        /// Used only while there is no valid parent entity.
        /// </summary>
        private Vector3 _Position;
        /// <summary>
        /// Game time, in thousandths of a second, when the fire started; elapsed seconds are now
        /// minus this over 1000. Started at 10000 with now 12500 gives 2.5. Setting 4 s at 20000
        /// moves it to 16000; past zero the unsigned subtraction wraps, and reading subtracts
        /// again, so the same value comes back.
        /// </summary>
        private uint _StartedAt;

        /// <summary>
        /// Gets the index of this fire among the world's fires when it started.
        /// </summary>
        internal int Index { get; }

        /// <summary>
        /// The <see cref="Entity"/> to which this fire is attached, if any.
        /// </summary>
        public Entity ParentEntity { get; internal set; }

        /// <summary>
        /// Gets or sets the causer of this fire instance.
        /// </summary>
        public Entity OwningEntity { get; set; }

        /// <summary>
        /// Gets or sets the world space position of this fire instance.
        /// </summary>
        public virtual Vector3 Position { get => ParentEntity is Entity parent && parent.IsValid() ? parent.GetOffsetPosition(Offset) : _Position; set => _Position = value; }

        /// <summary>
        /// Gets or sets the relative offset related to the <see cref="ParentEntity"/> of this instance.
        /// </summary>
        public Vector3 Offset { get; set; }

        /// <summary>
        /// Gets or sets the desired burn duration of this fire instance.
        /// </summary>
        public float DesiredBurnDuration { get; set; }

        /// <summary>
        /// Gets or sets the elapsed duration of time this fire instance has been burning.
        /// </summary>
        public float ElapsedBurnDuration { get => (Game.GameTime - _StartedAt) / 1000f; set => _StartedAt = Game.GameTime - (uint)(value * 1000f); }

        /// <summary>
        /// Gets or sets the spread radius of this fire.
        /// </summary>
        public float SpreadRadius { get; set; }


        /// <summary>
        /// The burn clock starts now with DesiredBurnDuration at 0, so IsValid stays false until
        /// the desired duration is set above the elapsed one.
        /// </summary>
        internal Fire(int index) => (Index, _StartedAt) = (index, Game.GameTime);


        /// <summary>
        /// Gets the distance between this instance and the provided position.
        /// </summary>
        /// <param name="position">The position to calculate the distance to.</param>
        public virtual float DistanceTo(Vector3 position) => Vector3.Distance(Position, position);

        /// <summary>
        /// Gets the distance between this instance and the provided entity's position.
        /// </summary>
        /// <param name="spatialObject">The target entity to calculate the distance to.</param>
        public virtual float DistanceTo(ISpatial spatialObject) => DistanceTo(spatialObject.Position);

        /// <summary>
        /// Gets the distance between this instance and the provided position, ignoring the distance
        /// on the Z axis.
        /// </summary>
        /// <param name="position">The position to calculate the distance to.</param>
        public virtual float DistanceTo2D(Vector3 position) => Vector3.Distance2D(Position, position);

        /// <summary>
        /// Gets the distance between this instance and the provided entity's position, ignoring the distance
        /// on the Z axis.
        /// </summary>
        /// <param name="spatialObject">The target entity to calculate the distance to.</param>
        public virtual float DistanceTo2D(ISpatial spatialObject) => DistanceTo2D(spatialObject.Position);


        /// <summary>
        /// Gets the travel distance to the provided position.
        /// </summary>
        /// <param name="position">The position to calculate the distance to.</param>
        /// <returns>The travel distance from <see cref="Position"/> to <paramref name="position"/>.</returns>
        public virtual float TravelDistanceTo(Vector3 position) => DistanceTo(position);

        /// <summary>
        /// Gets the travel distance to the provided <paramref name="spatialObject"/>.
        /// </summary>
        /// <param name="spatialObject">The target object to calculate the distance to.</param>
        /// <returns>The travel distance from <see cref="Position"/> to the position of <paramref name="spatialObject"/>.</returns>
        public virtual float TravelDistanceTo(ISpatial spatialObject) => DistanceTo(spatialObject);


        /// <summary>
        /// Extinguishes this fire instance.
        /// </summary>
        public virtual void Delete() { lock (World.Fires) World.Fires.Remove(this); }


        /// <summary>
        /// Determines whether this fire instance is considered valid.
        /// </summary>
        /// <returns><see langword="true"/> if the fire instance is valid, otherwise <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static implicit operator bool(Fire value) => value.Exists();
    
        /// <summary>
        /// Determines whether this fire instance is still valid.
        /// </summary>
        /// <returns><see langword="true"/> if the fire instance is still valid, otherwise <see langword="false"/>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsValid() { lock (World.Fires) return World.Fires.Contains(this) && ElapsedBurnDuration < DesiredBurnDuration && (ParentEntity == null || ParentEntity.IsValid()); }
    }
}
