/*
 * Holds one ped's weapons and gear: a lazily made descriptor collection, the equipped descriptor
 * with the weapon object attached to the ped, parachute and flashlight flags, and component names
 * added per weapon hash. GiveNewWeapon validates the asset, adds the weapon to the collection,
 * tops up and loads ammo, and can equip the result through the EquippedWeapon setter. That setter
 * runs Equip, which keeps the equipped descriptor and the attached object in step, deleting the
 * old object before a new one is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rage
{
    /// <exclude />
    public sealed class PedInventory
    {
        #region Constructors

        /// <summary>
        /// Bound to one ped for its lifetime; Ped.Inventory creates it on first access.
        /// </summary>
        internal PedInventory(Ped ped)
        {
            this.Ped = ped;
        }

        #endregion

        #region Properties

        /// <exclude />
        public Ped Ped { get; }

        /// <exclude />
        public WeaponDescriptorCollection Weapons => _Weapons ??= new WeaponDescriptorCollection(this);

        /// <exclude />
        public WeaponDescriptor EquippedWeapon { get => _Equipped; set => Equip(value); }

        /// <exclude />
        public Weapon EquippedWeaponObject => _Equipped is null ? null : _EquippedObject;

        /// <exclude />
        public bool HasParachute { get; private set; }

        /// <exclude />
        public bool HasFlashlight { get; private set; }

        /// <exclude />
        public bool HasLoadedWeapon => _Equipped?.LoadedAmmo > 0;

        #endregion

        #region Methods

        /// <exclude />
        public void GiveParachute()
        {
            HasParachute = true;
        }


        /// <exclude />
        public void RemoveParachute()
        {
            HasParachute = false;
        }


        /// <exclude />
        public void GiveFlashlight()
        {
            HasFlashlight = true;
        }


        /// <exclude />
        public void RemoveFlashlight()
        {
            HasFlashlight = false;
        }


        /// <exclude />
        public WeaponDescriptor GiveNewWeapon(WeaponDescriptor weapon, short ammoCount, bool equipNow)
        {
            // Checked before anything changes, so an unknown asset leaves the inventory untouched.
            if (!weapon.Asset.IsValid) throw new ArgumentException($"0x{weapon.Asset.Hash:X8} is not a weapon of the game.", nameof(weapon));
            // The descriptor returned by Weapons.Add, not the caller's argument, is the one
            // filled, equipped and returned.
            WeaponDescriptor given = Weapons.Add(weapon.Hash);
            // Ammo is added to what the descriptor already holds and capped at MaximumAmmo.
            // Example: 200 held, 100 given and a cap of 250 store 250.
            given.Ammo = (short)Math.Min(given.Ammo + ammoCount, given.MaximumAmmo);
            // The magazine is loaded from the total, up to its size: a 250 total with a 30-round
            // magazine loads 30, and a 12 total loads 12.
            given.LoadedAmmo = Math.Min(given.Ammo, given.MagazineSize);
            // Assigning the property runs Equip.
            if (equipNow) EquippedWeapon = given;
            return given;
        }

        private WeaponDescriptorCollection _Weapons;
        /// <summary>
        /// Descriptor returned by EquippedWeapon; null while the hand is empty.
        /// </summary>
        private WeaponDescriptor _Equipped;
        /// <summary>
        /// Weapon object attached to the ped for the equipped descriptor; replaced or cleared on
        /// every Equip.
        /// </summary>
        private Weapon _EquippedObject;

        /// <summary>
        /// Gets the components added to each weapon, by weapon hash.
        /// </summary>
        internal Dictionary<uint, List<string>> Components { get; } = new Dictionary<uint, List<string>>();

        /// <summary>
        /// Puts a weapon of the inventory in the ped's hand, as a weapon object attached to it, or empties the hand; the
        /// inventory's own descriptor of that weapon is the one equipped.
        /// </summary>
        private void Equip(WeaponDescriptor weapon)
        {
            // A passed descriptor is swapped for the inventory's own descriptor with the same
            // hash; a weapon the ped does not hold throws before the hand changes.
            if (weapon != null) weapon = Weapons.FirstOrDefault(owned => owned.Hash == weapon.Hash) ?? throw new ArgumentException($"{Ped} does not have {weapon.Hash}.", nameof(weapon));
            // The previous hand object is removed first, also when equipping null.
            if (_EquippedObject.Exists()) _EquippedObject.Delete();

            _Equipped = weapon;
            _EquippedObject = null;
            // Null leaves the hand empty.
            if (weapon is null) return;
            // The new object is created at the ped's position with the descriptor's ammo, then
            // attached to the ped at a fixed offset.
            _EquippedObject = new Weapon(weapon.Asset, Ped.Position, weapon.Ammo);
            _EquippedObject.AttachTo(Ped, 0, new Vector3(0.3f, 0.2f, 0f), Rotator.Zero);
        }


        /// <exclude />
        public WeaponDescriptor GiveNewWeapon(WeaponHash weapon, short ammoCount, bool equipNow)
        {
            // Wraps the hash in a new descriptor, so validation and ammo handling happen in the
            // descriptor overload.
            return this.GiveNewWeapon(new WeaponDescriptor(weapon), ammoCount, equipNow);
        }


        /// <exclude />
        public WeaponDescriptor GiveNewWeapon(WeaponAsset asset, short ammoCount, bool equipNow)
        {
            // Wraps the asset's hash in a new descriptor and defers to the descriptor overload.
            return this.GiveNewWeapon(new WeaponDescriptor(asset.Hash), ammoCount, equipNow);
        }


        /// <exclude />
        public void AddComponentToWeapon(WeaponAsset weaponAsset, string componentName)
        {
            // A list is created on the first component added for a hash.
            if (!Components.TryGetValue(weaponAsset.Hash, out List<string> components)) Components[weaponAsset.Hash] = components = new List<string>();
            // Names are appended without a duplicate check, so adding the same name twice stores
            // it twice.
            components.Add(componentName);
        }


        /// <summary>
        /// The inventory counts as valid exactly as long as its ped does.
        /// </summary>
        protected bool IsValid()
        {
            return Ped.IsValid();
        }

        #endregion
    }
}
