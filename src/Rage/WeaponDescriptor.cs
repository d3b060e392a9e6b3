using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using RageHash = System.UInt32;

namespace Rage
{
	#nullable enable

	#pragma warning disable CA1720

	#region Enums

	/// <summary>
	/// Values share the hash space of WeaponAsset.Hash; the conversions cast between them directly.
	/// A hash with no member here still converts, it just has no name. Members cover damage causes
	/// as well as weapons.
	/// </summary>
	public enum WeaponHash : uint
    {
		#region Melee

		/// <summary>
		/// Melee - Knife
		/// </summary>
		Knife = 2578778090,

		/// <summary>
		/// Melee - Nightstick
		/// </summary>
		Nightstick = 1737195953,

		/// <summary>
		/// Melee - Hammer
		/// </summary>
		Hammer = 1317494643,

		/// <summary>
		/// Melee - Baseball Bat
		/// </summary>
		Bat = 2508868239,

		/// <summary>
		/// Melee - Golfclub
		/// </summary>
		Golfclub = 1141786504,

		/// <summary>
		/// Melee - Crowbar
		/// </summary>
		Crowbar = 2227010557,

		/// <summary>
		/// Melee - Bottle
		/// </summary>
		Bottle = 4192643659,

		/// <summary>
		/// Melee - Dagger
		/// </summary>
		Dagger = 2460120199,

		/// <summary>
		/// Melee - Hatchet
		/// </summary>
		Hatchet = 4191993645,

		/// <summary>
		/// Melee - KnuckleDuster
		/// </summary>
		KnuckleDuster = 3638508604,

		/// <summary>
		/// Melee - Machete
		/// </summary>
		Machete = 3713923289,

		/// <summary>
		/// Melee - Switchblade
		/// </summary>
		Switchblade = 3756226112,

		/// <summary>
		/// Melee - Battle Axe
		/// </summary>
		BattleAxe = 3441901897,

		/// <summary>
		/// Melee - Pool Cue
		/// </summary>
		PoolCue = 2484171525,

		/// <summary>
		/// Melee - Pipe Wrench
		/// </summary>
		Wrench = 419712736,

		/// <summary>
		/// Melee - Stone Hatchet
		/// </summary>
		StoneHatchet = 940833800,

		/// <summary>
		/// Melee - Candy Cane
		/// </summary>
		CandyCane = 1703483498,

		#endregion

        #region Pistols

        /// <summary>
        /// Pistol
        /// </summary>
        Pistol = 453432689,

        /// <summary>
        /// Pistol MK2
        /// </summary>
        PistolMk2 = 3219281620,

        /// <summary>
        /// Combat Pistol
        /// </summary>
        CombatPistol = 1593441988,

        /// <summary>
        /// AP Pistol
        /// </summary>
        APPistol = 584646201,

        /// <summary>
        /// Pistol .50
        /// </summary>
        Pistol50 = 2578377531,

        /// <summary>
        /// SNS Pistol
        /// </summary>
        SNSPistol = 3218215474,

        /// <summary>
        /// SNS Pistol MK2
        /// </summary>
        SNSPistolMk2 = 2285322324,

        /// <summary>
        /// Heavy Pistol
        /// </summary>
        HeavyPistol = 3523564046,

        /// <summary>
        /// Vintage Pistol
        /// </summary>
        VintagePistol = 137902532,

        /// <summary>
        /// Flare Gun
        /// </summary>
        FlareGun = 1198879012,

        /// <summary>
        /// Marksman Pistol
        /// </summary>
        MarksmanPistol = 3696079510,

        /// <summary>
        /// Heavy Revolver
        /// </summary>
        Revolver = 3249783761,

        /// <summary>
        /// Heavy Revolver MK2
        /// </summary>
        RevolverMk2 = 3415619887,

        /// <summary>
        /// Double Action Revolver
        /// </summary>
        DoubleActionRevolver = 2548703416,

        /// <summary>
        /// Up-n-Atomizer
        /// </summary>
        UpNAtomizer = 2939590305,

        /// <summary>
        /// Ceramic Pistol
        /// </summary>
        CeramicPistol = 727643628,

        /// <summary>
        /// NavyRevolver
        /// </summary>
        NavyRevolver = 2441047180,

        /// <summary>
        /// Perico Pistol
        /// </summary>
        PericoPistol = 1470379660,

        /// <summary>
        /// WM 29 Pistol
        /// </summary>
        WM29Pistol = 465894841,

        /// <summary>
        /// Stun Gun
        /// </summary>
        StunGun = 911657153,

        /// <summary>
        /// Stun Gun (multiplayer)
        /// </summary>
        StunGunMultiplayer = 1171102963,

        #endregion

        #region Smgs

        /// <summary>
        /// Micro SMG
        /// </summary>
        MicroSMG = 324215364,

        /// <summary>
        /// SMG
        /// </summary>
        Smg = 736523883,

        /// <summary>
        /// SMG MK2
        /// </summary>
        SMGMk2 = 2024373456,

        /// <summary>
        /// Assault SMG
        /// </summary>
        AssaultSMG = 4024951519,

        /// <summary>
        /// Combat PDW
        /// </summary>
        CombatPDW = 171789620,

        /// <summary>
        /// Machine Pistol
        /// </summary>
        MachinePistol = 3675956304,

        /// <summary>
        /// Mini SMG
        /// </summary>
        MiniSMG = 3173288789,

        /// <summary>
        /// Tactical SMG
        /// </summary>
        TacticalSMG = 350597077,

        #endregion

        #region Rifles

        /// <summary>
        /// Assault Rifle
        /// </summary>
        AssaultRifle = 3220176749,

        /// <summary>
        /// Assault Rifle MK2
        /// </summary>
        AssaultRifleMk2 = 961495388,

        /// <summary>
        /// Carbine Rifle
        /// </summary>
        CarbineRifle = 2210333304,

        /// <summary>
        /// Carbine Rifle MK2
        /// </summary>
        CarbineRifleMk2 = 4208062921,

        /// <summary>
        /// Advanced Rifle
        /// </summary>
        AdvancedRifle = 2937143193,

        /// <summary>
        /// Special Carbine
        /// </summary>
        SpecialCarbine = 3231910285,

        /// <summary>
        /// Special Carbine MK2
        /// </summary>
        SpecialCarbineMk2 = 2526821735,

        /// <summary>
        /// Bullpup Rifle
        /// </summary>
        BullpupRifle = 2132975508,

        /// <summary>
        /// Bullpup Rifle MK2
        /// </summary>
        BullpupRifleMk2 = 2228681469,

        /// <summary>
        /// Compact Rifle
        /// </summary>
        CompactRifle = 1649403952,

        /// <summary>
        /// Military Rifle
        /// </summary>
        MilitaryRifle = 2636060646,

        /// <summary>
        /// Heavy Rifle
        /// </summary>
        HeavyRifle = 3347935668,

        /// <summary>
        /// Service Carbine
        /// </summary>
        ServiceCarbine = 3520460075,

        /// <summary>
        /// Battle Rifle
        /// </summary>
        BattleRifle = 1924557585,

        #endregion

        #region LMGs

        /// <summary>
        /// Machine-gun
        /// </summary>
        MG = 2634544996,

        /// <summary>
        /// Combat MG
        /// </summary>
        CombatMG = 2144741730,

        /// <summary>
        /// Combat MG MK2
        /// </summary>
        CombatMGMk2 = 3686625920,

        /// <summary>
        /// Gusenberg Sweeper
        /// </summary>
        Gusenberg = 1627465347,

        /// <summary>
        /// Unholy Hellbringer
        /// </summary>
        UnholyHellbringer = 1198256469,

        #endregion

        #region Shotguns

        /// <summary>
        /// Pump Shotgun
        /// </summary>
        PumpShotgun = 487013001,

        /// <summary>
        /// Pump Shotgun MK2
        /// </summary>
        PumpShotgunMk2 = 1432025498,

        /// <summary>
        /// SawnOffShotgun
        /// </summary>
        SawnOffShotgun = 2017895192,

        /// <summary>
        /// Assault Shotgun
        /// </summary>
        AssaultShotgun = 3800352039,

        /// <summary>
        /// BullpupShotgun
        /// </summary>
        BullpupShotgun = 2640438543,

        /// <summary>
        /// Musket
        /// </summary>
        Musket = 2828843422,

        /// <summary>
        /// Heavy Shotgun
        /// </summary>
        HeavyShotgun = 984333226,

        /// <summary>
        /// Double-barrel shotgun
        /// </summary>
        DoubleBarrelShotgun = 4019527611,

        /// <summary>
        /// Sweeper Shotgun
        /// </summary>
        SweeperShotgun = 317205821,

        /// <summary>
        /// Combat Shotgun
        /// </summary>
        CombatShotgun = 94989220,

        #endregion

        #region Snipers

        /// <summary>
        /// Sniper-rifle
        /// </summary>
        SniperRifle = 100416529,

        /// <summary>
        /// Heavy Sniper
        /// </summary>
        HeavySniper = 205991906,

        /// <summary>
        /// Heavy Sniper MK2
        /// </summary>
        HeavySniperMk2 = 177293209,

        /// <summary>
        /// Marksman Rifle
        /// </summary>
        MarksmanRifle = 3342088282,

        /// <summary>
        /// Marksman Rifle MK2
        /// </summary>
        MarksmanRifleMk2 = 1785463520,

        /// <summary>
        /// Precision Rifle
        /// </summary>
        PrecisionRifle = 1853742572,

        /// <summary>
        /// Remote Sniper
        /// </summary>
        RemoteSniper = 856002082,

        #endregion

        #region Heavyweapons

        /// <summary>
        /// Grenade Launcher
        /// </summary>
        GrenadeLauncher = 2726580491,

        /// <summary>
        /// Smoke Grenade Launcher
        /// </summary>
        GrenadeLauncherSmoke = 1305664598,

        /// <summary>
        /// Compact Grenade Launcher
        /// </summary>
        CompactGrenadeLauncher = 125959754,

        /// <summary>
        /// Compact EMP Launcher
        /// </summary>
        CompactEMPLauncher = 3676729658,

        /// <summary>
        /// RPG
        /// </summary>
        RPG = 2982836145,

        /// <summary>
        /// Passenger Rocket
        /// </summary>
        PassengerRocket = 375527679,

        /// <summary>
        /// Airstrike Rocket
        /// </summary>
        AirstrikeRocket = 324506233,

        /// <summary>
        /// Stinger
        /// </summary>
        Stinger = 1752584910,

        /// <summary>
        /// Homing Launcher
        /// </summary>
        HomingLauncher = 1672152130,

        /// <summary>
        /// Minigun
        /// </summary>
        Minigun = 1119849093,

        /// <summary>
        /// Widowmaker
        /// </summary>
        Widowmaker = 3056410471,

        /// <summary>
        /// Railgun
        /// </summary>
        Railgun = 1834241177,

        /// <summary>
        /// Railgun (Xmas 3)
        /// </summary>
        RailgunXmas3 = 4272043364,

        /// <summary>
        /// Fireworks Launcher
        /// </summary>
        Firework = 2138347493,

        /// <summary>
        /// SnowballLauncher
        /// </summary>
        SnowballLauncher = 62870901,

        #endregion

        #region Grenades

        /// <summary>
        /// Grenade
        /// </summary>
        Grenade = 2481070269,


        /// <summary>
        /// Sticky Bomb
        /// </summary>
        StickyBomb = 741814745,

        /// <summary>
        /// Proximity Mine
        /// </summary>
        ProximityMine = 2874559379,

        /// <summary>
        /// Pipebomb
        /// </summary>
        PipeBomb = 3125143736,

        /// <summary>
        /// Smoke Grenade
        /// </summary>
        SmokeGrenade = 4256991824,

        /// <summary>
        /// BZ Gas Grenade
        /// </summary>
        BzGasGrenade = 2694266206,

        /// <summary>
        /// Molotov
        /// </summary>
        Molotov = 615608432,

        /// <summary>
        /// ThrowSnowball
        /// </summary>
        Snowball = 126349499,

        /// <summary>
        /// Flare
        /// </summary>
        Flare = 1233104067,

        /// <summary>
        /// Ball
        /// </summary>
        Ball = 600439132,

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Fire Extinguisher
        /// </summary>
        FireExtinguisher = 101631238,

        /// <summary>
        /// Jerry can
        /// </summary>
        PetrolCan = 883325847,

        /// <summary>
        /// Hazardous Jerry Can
        /// </summary>
        HazardousJerryCan = 3126027122,

        /// <summary>
        /// Fertilizer jerrycan
        /// </summary>
        FertilizerCan = 406929569,

        /// <summary>
        /// Acid Package
        /// </summary>
        AcidPackage = 4159824478,

        /// <summary>
        /// DigiScanner
        /// </summary>
        DigiScanner = 4256881901,

        /// <summary>
        /// Metal Detector
        /// </summary>
        MetalDetector = 3684886537,

        /// <summary>
        /// Hacking Device
        /// </summary>
        HackingDevice = 485882440,

        /// <summary>
        /// Briefcase
        /// </summary>
        Briefcase = 2294779575,

        /// <summary>
        /// Briefcase2
        /// </summary>
        Briefcase2 = 28811031,

        /// <summary>
        /// Flashlight
        /// </summary>
        Flashlight = 2343591895,

        /// <summary>
        /// NightVision
        /// </summary>
        NightVision = 2803906140,

        /// <summary>
        /// Parachute
        /// </summary>
        Parachute = 4222310262,

        /// <summary>
        /// Vehicle Rocket
        /// </summary>
        VehicleRocket = 3204302209,

        /// <summary>
        /// BarbedWire
        /// </summary>
        BarbedWire = 1223143800,

        /// <summary>
        /// Drowning
        /// </summary>
        Drowning = 4284007675,

        /// <summary>
        /// Drowning in Vehicle
        /// </summary>
        DrowningInVehicle = 1936677264,

        /// <summary>
        /// Bleeding
        /// </summary>
        Bleeding = 2339582971,

        /// <summary>
        /// Electric Fence
        /// </summary>
        ElectricFence = 2461879995,

        /// <summary>
        /// Explosion
        /// </summary>
        Explosion = 539292904,

        /// <summary>
        /// Fall
        /// </summary>
        Fall = 3452007600,

        /// <summary>
        /// Exhaustion
        /// </summary>
        Exhaustion = 910830060,

        /// <summary>
        /// Water Cannon
        /// </summary>
        HitByWaterCannon = 3425972830,

        /// <summary>
        /// RammedByCar
        /// </summary>
        RammedByCar = 133987706,

        /// <summary>
        /// RunOverByCar
        /// </summary>
        RunOverByCar = 2741846334,

        /// <summary>
        /// Helicopter Crash
        /// </summary>
        HelicopterCrash = 341774354,

        /// <summary>
        /// Fire
        /// </summary>
        Fire = 3750660587,

        /// <summary>
        /// BirdCrap
        /// </summary>
        BirdCrap = 1834887169,

        /// <summary>
        /// Animal
        /// </summary>
        Animal = 4194021054,

        /// <summary>
        /// Cougar
        /// </summary>
        Cougar = 148160082,

        /// <summary>
        /// Animal Retriever
        /// </summary>
        AnimalRetriever = 3854032506,

        /// <summary>
        /// Small Dog
        /// </summary>
        SmallDog = 3146768957,

        /// <summary>
        /// Tiger Shark
        /// </summary>
        TigerShark = 743550225,

        /// <summary>
        /// Hammerhead Shark
        /// </summary>
        HammerheadShark = 3030980043,

        /// <summary>
        /// Killer Whale
        /// </summary>
        KillerWhale = 4198358245,

        /// <summary>
        /// Boar
        /// </summary>
        Boar = 861723357,

        /// <summary>
        /// Pig
        /// </summary>
        Pig = 1205296881,

        /// <summary>
        /// Coyote
        /// </summary>
        Coyote = 1161062353,

        /// <summary>
        /// Deer
        /// </summary>
        Deer = 4106648222,

        /// <summary>
        /// Hen
        /// </summary>
        Hen = 955837630,

        /// <summary>
        /// Rabbit
        /// </summary>
        Rabbit = 2793925639,

        /// <summary>
        /// Cat
        /// </summary>
        Cat = 3799318422,

        /// <summary>
        /// Cow
        /// </summary>
        Cow = 94548753,

        #endregion
	}

	/// <summary>
	/// The numbers are fixed explicitly. Weapon is serializable and stores this by its underlying
	/// value, so renumbering would change saved data.
	/// </summary>
	public enum WeaponState
    {
        Ready = 0,

        Firing = 1,

        Reloading = 2,
	}
	#endregion

	#region Weapon Descriptors
	/// <summary>
	/// One weapon type, either held by a ped or not bound to any ped (Ped null). Equality uses only
	/// the hash and the ped, never the ammo.
	/// </summary>
	public sealed class WeaponDescriptor : IEquatable<WeaponDescriptor>
    {
        #region Constructors

        /// <summary>
        /// Binds the descriptor to a ped. Both ammo counts start at 0.
        /// </summary>
        internal WeaponDescriptor(Ped ped, WeaponAsset asset) => (Ped, Asset) = (ped, asset);

        /// <summary>
        /// Rule kept by the Ammo setter: 0 &lt;= _LoadedAmmo &lt;= _Ammo.
        /// </summary>
        private short _Ammo, _LoadedAmmo;

        /// <summary>
        /// Gets the weapon's numbers in the game's weapon list: its magazine size and the most ammo a ped carries.
        /// </summary>
        private (short MagazineSize, short MaximumAmmo) Stats => GTA5.ModelList.Weapons.TryGetValue(new Model(Asset.Hash).Name, out var stats) ? stats : ((short)0, (short)0);
        /// <summary>
        /// Creates a descriptor with no ped. Drop, DropToGround and IsValid read Ped, so they need
        /// a descriptor made for a ped.
        /// </summary>
        public WeaponDescriptor(WeaponAsset asset) : this(null, asset) { }

        #endregion

        #region Properties

        public Ped Ped { get; }

        /// <summary>
        /// The weapon asset this descriptor refers to.
        /// </summary>
        public WeaponAsset Asset { get; }

        /// <summary>
        /// The weapon hash.
        /// </summary>
        public WeaponHash Hash => (WeaponHash)Asset.Hash;

        /// <summary>
        /// Gets the maximum ammo that this weapon can have.
        /// </summary>
        public short MaximumAmmo => Stats.MaximumAmmo;

        /// <summary>
        /// Gets or sets the total amount of ammo this weapon has.
        /// </summary>
        public short Ammo
        {
            get => _Ammo;
            // Clamps to [0, MaximumAmmo]. With a maximum of 250, setting 300 gives 250 and setting
            // -5 gives 0. A weapon missing from the list has a maximum of 0, so its Ammo stays 0.
            set
            {
                _Ammo = Math.Max((short)0, Math.Min(value, MaximumAmmo));
                // Lowering the total pulls the loaded count down with it: 30 loaded, then Ammo set
                // to 12, leaves 12 loaded. Raising the total never refills the magazine.
                _LoadedAmmo = Math.Min(_LoadedAmmo, _Ammo);
            }
        }

        /// <summary>
        /// Gets or sets the amount of ammo this weapon has loaded.
        /// </summary>
        public short LoadedAmmo
        {
            get => _LoadedAmmo;
            // Clamped to [0, min(MagazineSize, Ammo)]. With a 30-round magazine and Ammo 12,
            // setting 20 gives 12. Set Ammo first; setting LoadedAmmo never raises Ammo.
            set => _LoadedAmmo = Math.Max((short)0, Math.Min(value, Math.Min(MagazineSize, Ammo)));
        }

        /// <summary>
        /// Gets the maximum capacity this weapon can hold.
        /// </summary>
        public short MagazineSize => Stats.MagazineSize;

        #endregion

        #region Methods

        /// <summary>
        /// Drops this weapon from the <see cref="Ped"/>.
        /// </summary>
        public void Drop() => DropAt(Ped.GetOffsetPositionFront(0.5f));

        /// <summary>
        /// Takes this weapon from its ped and leaves it in the world, as a weapon object with its ammo, at a position.
        /// </summary>
        private void DropAt(Vector3 position)
        {
            // Inventory membership is checked by hash, so any descriptor of this weapon counts.
            if (!IsValid()) throw new InvalidOperationException($"{Hash} is not in a ped's inventory.");
            // Removal happens before spawning, so the ped no longer holds the weapon when it
            // appears in the world. Removal by hash also unequips it if it was equipped.
            Ped.Inventory.Weapons.Remove(this);
            // The spawned object is not kept. It carries the total Ammo, and the Weapon
            // constructor recomputes its clip from the magazine size; LoadedAmmo is not carried
            // over.
            new Weapon(Asset, position, Ammo);
        }

        /// <summary>
        /// Drops this weapon from the <see cref="Ped"/> and places it on the ground below.
        /// </summary>
        public void DropToGround() => DropAt(new Vector3(Ped.Position.X, Ped.Position.Y, World.GetGroundZ(Ped.Position, false, true) ?? 0f));

        /// <summary>
        /// Ammo and LoadedAmmo play no part. Two ped-less descriptors of the same weapon are equal.
        /// </summary>
        public bool Equals(WeaponDescriptor obj) => obj is not null && obj.Hash == Hash && obj.Ped == Ped;
        /// <summary>
        /// Two nulls are equal; a null and a non-null are not.
        /// </summary>
        public static bool operator ==(WeaponDescriptor left, WeaponDescriptor right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(WeaponDescriptor left, WeaponDescriptor right) => !(left == right);

        /// <summary>
        /// Acquires a descriptor from a weapon name.
        /// </summary>
        public static implicit operator WeaponDescriptor(string weaponName) => new WeaponDescriptor(weaponName);

        /// <summary>
        /// Acquires a descriptor from a weapon hash.
        /// </summary>
        public static implicit operator WeaponDescriptor(WeaponHash hash) => new WeaponDescriptor(hash);

        /// <summary>
        /// Acquires a descriptor from a weapon asset.
        /// </summary>
        public static implicit operator WeaponDescriptor(WeaponAsset asset) => new WeaponDescriptor(asset);

        /// <summary>
        /// Gets whether or not this weapon exists.
        /// </summary>
        protected bool IsValid() => Ped.Exists() && Ped.Inventory.Weapons.Contains(this);

        #endregion
    }
	#endregion
}
namespace Rage
{
	#nullable enable

	#pragma warning disable CA1720

	using Rage;
	using Rage.ConsoleCommands;
    using Rage.ConsoleCommands.AutoCompleters;

	/// <summary>
	/// A ped's weapons. Holds at most one descriptor per hash, and every stored descriptor is bound
	/// to Inventory.Ped.
	/// </summary>
	public sealed class WeaponDescriptorCollection : ICollection<WeaponDescriptor>
	{
		#region Constructors

		/// <summary>
		/// Starts empty.
		/// </summary>
		public WeaponDescriptorCollection(PedInventory inventory) => Inventory = inventory;

		/// <summary>
		/// Keeps insertion order, which the indexer and enumeration expose.
		/// </summary>
		private readonly List<WeaponDescriptor> _Weapons = new List<WeaponDescriptor>();

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="PedInventory"/> instance this collection is refering to.
		/// </summary>
		public PedInventory Inventory { get; }

		/// <summary>
		/// Gets the <see cref="WeaponDescriptor"/> at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>A <see cref="WeaponDescriptor"/> instance.</returns>
		public WeaponDescriptor this[int index] => _Weapons[index];
		#endregion

		#region ICollection Members

		/// <summary>
		/// Gets the total amount of <see cref="WeaponDescriptor"/> that lives in this collection.
		/// </summary>
		public int Count => _Weapons.Count;

		/// <summary>
		/// Gets whether or not this collection is readonly.
		/// </summary>
		public bool IsReadOnly => false;

		/// <summary>
		/// Adds a new weapon with a default loadout of ammo into this collection.
		/// </summary>
		/// <param name="item"></param>
		/// <returns>A WeaponDescriptor object that represents the newly added weapon.</returns>
		public WeaponDescriptor Add(WeaponHash item) { Add(new WeaponDescriptor(Inventory.Ped, item)); return _Weapons.Find(weapon => weapon.Hash == item); }

		/// <summary>
		/// A hash already present is ignored and the stored descriptor is kept; Add(WeaponHash)
		/// then returns that stored one. A descriptor bound to another ped, or to none, is replaced
		/// by a fresh one for this ped, which starts with zero ammo.
		/// </summary>
		public void Add(WeaponDescriptor item) { if (!Contains(item.Hash)) _Weapons.Add(item.Ped == Inventory.Ped ? item : new WeaponDescriptor(Inventory.Ped, item.Asset)); }

		/// <summary>
		/// Removes all weapons from this collection.
		/// </summary>
		public void Clear() { _Weapons.Clear(); Inventory.EquippedWeapon = null; }

		/// <summary>
		/// Gets whether or not this collection contains the specified weapon.
		/// </summary>
		/// <param name="item">The weapon hash to look for into this collection.</param>
		/// <returns><see langword="true" /> if the weapon is found, otherwise <see langword="false"/>.</returns>
		public bool Contains(WeaponHash item) => _Weapons.Exists(weapon => weapon.Hash == item);

		/// <summary>
		/// Gets whether or not this collection contains the specified weapon.
		/// </summary>
		/// <param name="item">The weapon to look for into this collection.</param>
		/// <returns><see langword="true" /> if the weapon is found, otherwise <see langword="false"/>.</returns>
		public bool Contains(WeaponAsset item) => Contains((WeaponHash)item.Hash);

		/// <summary>
		/// Gets whether or not this collection contains the specified weapon.
		/// </summary>
		/// <param name="item">The weapon to look for into this collection.</param>
		/// <returns><see langword="true" /> if the weapon is found, otherwise <see langword="false"/>.</returns>
		public bool Contains(WeaponDescriptor item) => item is not null && Contains(item.Hash);

		/// <summary>
		/// Copies in insertion order.
		/// </summary>
		public void CopyTo(WeaponDescriptor[] array, int arrayIndex) => _Weapons.CopyTo(array, arrayIndex);

		/// <summary>
		/// Enumerates a snapshot, so Remove, Clear or DropAt may run inside a foreach without
		/// breaking the loop.
		/// </summary>
		public IEnumerator<WeaponDescriptor> GetEnumerator() => _Weapons.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		/// <summary>
		/// The equipped weapon is cleared first whenever its hash matches, even if the list holds
		/// no such weapon. Returns true only if something was removed from the list.
		/// </summary>
		public bool Remove(WeaponHash weaponHash) { if (Inventory.EquippedWeapon?.Hash == weaponHash) Inventory.EquippedWeapon = null; return _Weapons.RemoveAll(weapon => weapon.Hash == weaponHash) > 0; }
		/// <summary>
		/// Null gives false. Matching is by hash, so a descriptor from another ped still removes
		/// this ped's copy.
		/// </summary>
		public bool Remove(WeaponDescriptor item) => item is not null && Remove(item.Hash);

		/// <summary>
		/// Checks only that the ped exists, not the contents.
		/// </summary>
		public bool IsValid() => Inventory.Ped.Exists();

		#endregion
	}
}
