/*
 * Represents one game player by its Id, which doubles as its native handle, plus a Character ped.
 * Model, IsDead, IsInvincible, LastVehicle and Group are forwarded to that ped, so they need
 * Character to be set. IsPlaying tests Character.Exists() before it reads IsDead. The wanted level
 * is stored here and clamped to 0 through Game.MaxWantedLevel on every set. LimitPlayerToVehicle
 * records a single vehicle that internal code can read back.
 */
using System;
using System.Runtime.CompilerServices;

namespace Rage
{
    /// <exclude />
    public sealed class Player
    {
        #region Constructors

        /// <summary>
        /// Only Id is set here; it stays writable afterwards, and Index starts at 0.
        /// </summary>
        internal Player(int id)
        {
            this.Id = id;
        }

        #endregion

        #region Properties

        /// <exclude />
        public int Id { get; set; }

        /// <exclude />
        public int Index { get; set; }

        /// <summary>
        /// Gets the handle that natives take for this player: its <see cref="Id"/>.
        /// </summary>
        public int Handle => Id;

        /// <exclude />
        public bool IsPlaying => Character.Exists() && !IsDead;

        /// <exclude />
        public Ped Character { get; set; }

        /// <exclude />
        public Model Model { get => Character.Model; set => Character.Model = value; }

        /// <exclude />
        public bool HasControl { get; set; }

        /// <exclude />
        public int WantedLevel { get => _WantedLevel; set => _WantedLevel = Math.Max(0, Math.Min(value, Game.MaxWantedLevel)); }

        /// <exclude />
        public bool AreWantedLevelStarsFlashing { get; }

        /// <exclude />
        public bool CanUseCover { set; internal get; }

        /// <exclude />
        public bool IsDead => Character.IsDead;

        /// <exclude />
        public bool IsPressingHorn { get; }

        /// <exclude />
        public bool IsInvincible { get => Character.IsInvincible; set => Character.IsInvincible = value; }

        /// <exclude />
        public Vehicle LastVehicle => Character.LastVehicle;

        /// <exclude />
        public Group Group => Character.Group;

        /// <exclude />
        public bool DispatchCops { set; internal get; }

        /// <exclude />
        public bool IsIgnoredByPolice { get; set; }

        /// <exclude />
        public bool IsIgnoredByEveryone { get; set; }

        /// <exclude />
        public string Name => GTA5.GameData.PlayerName;

        /// <exclude />
        public bool IsDrivingOnPavement { get; }

        /// <exclude />
        public bool IsDrivingAgainstTraffic { get; }

        /// <exclude />
        public int TimeSincePlayerLastDroveOnPavement { get; }

        /// <exclude />
        public int TimeSincePlayerLastDroveAgainstTraffic { get; }

        /// <exclude />
        public int TimeSincePlayerLastHitAnyPed { get; }

        /// <exclude />
        public int TimeSincePlayerLastHitAnyVehicle { get; }

        /// <exclude />
        public bool IsFreeAiming { get; }

        /// <exclude />
        public bool IsFreeAimingAtAnyEntity { get; }

        #endregion

        #region Methods

        /// <exclude />
        public bool IsFreeAimingAtEntity(Entity entity)
        {
            return false;
        }


        /// <exclude />
        public Entity GetFreeAimingTarget()
        {
            return null;
        }


        /// <exclude />
        public void LimitPlayerToVehicle(Vehicle vehicle)
        {
            // Replaces any earlier limit; passing null clears it.
            LimitedToVehicle = vehicle;
        }

        /// <summary>
        /// Gets the only vehicle that the player may enter, if one is set.
        /// </summary>
        internal Vehicle LimitedToVehicle { get; private set; }

        /// <summary>
        /// Backing value for WantedLevel, written only through its clamping setter. Example: with a
        /// maximum of 5, setting 7 stores 5 and setting -2 stores 0.
        /// </summary>
        private int _WantedLevel;

        #endregion
    }
}
