namespace Rage
{
    /// <exclude />
    public sealed class PedInventory
    {
        #region Constructors

        internal PedInventory(Ped ped)
        {
            this.Ped = ped;
        }

        #endregion

        #region Properties

        /// <exclude />
        public Ped Ped { get; }

        /// <exclude />
        public WeaponDescriptorCollection Weapons { get; }

        /// <exclude />
        public WeaponDescriptor EquippedWeapon { get; set; }

        /// <exclude />
        public Weapon EquippedWeaponObject { get; }

        /// <exclude />
        public bool HasParachute { get; }

        /// <exclude />
        public bool HasFlashlight { get; }

        /// <exclude />
        public bool HasLoadedWeapon { get; }

        #endregion

        #region Methods

        /// <exclude />
        public void GiveParachute()
        {
        }


        /// <exclude />
        public void RemoveParachute()
        {
        }


        /// <exclude />
        public void GiveFlashlight()
        {
        }


        /// <exclude />
        public void RemoveFlashlight()
        {
        }


        /// <exclude />
        public WeaponDescriptor GiveNewWeapon(WeaponDescriptor weapon, short ammoCount, bool equipNow)
        {
            return null;
        }


        /// <exclude />
        public WeaponDescriptor GiveNewWeapon(WeaponHash weapon, short ammoCount, bool equipNow)
        {
            return this.GiveNewWeapon(new WeaponDescriptor(weapon), ammoCount, equipNow);
        }


        /// <exclude />
        public WeaponDescriptor GiveNewWeapon(WeaponAsset asset, short ammoCount, bool equipNow)
        {
            return this.GiveNewWeapon(new WeaponDescriptor(asset.Hash), ammoCount, equipNow);
        }


        /// <exclude />
        public void AddComponentToWeapon(WeaponAsset weaponAsset, string componentName)
        {
        }


        protected bool IsValid()
        {
            return false;
        }

        #endregion
    }
}
