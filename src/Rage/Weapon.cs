using Rage.Native;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Rage
{
 [Serializable]
 public sealed class Weapon : Object
 {
  /// <summary>
  /// The clip is capped by the magazine size. For example, 100 rounds with a 30-round magazine
  /// gives Ammo 100 and AmmoInClip 30. A weapon not in the game's weapon list has a magazine size
  /// of 0, so its clip starts empty.
  /// </summary>
  public Weapon(WeaponAsset weaponAsset, Vector3 position, int ammoCount) : base(new Model(weaponAsset.Hash), position, 0f)
  {
   (Asset, Ammo, AmmoInClip) = (weaponAsset, (short)ammoCount, (short)Math.Min(ammoCount, new WeaponDescriptor(weaponAsset).MagazineSize));
  }

  /// <summary>
  /// Wraps an object that already exists in the pool. Asset, Ammo and AmmoInClip are not set here,
  /// so they keep their default values.
  /// </summary>
  internal Weapon(PoolHandle handle) : base(handle) { }

  /// <summary>
  /// Set only by the public constructor.
  /// </summary>
  public WeaponAsset Asset
  {
   get;
  }

  /// <summary>
  /// Sets the total amount of ammo in the weapon that can be reloaded before depleting the reserve.
  /// </summary>
  /// <value>The total amount of ammunition.</value>
  public short Ammo
  {
   // Outside code can write the reserve but not read it back. GiveTo reads it when handing the
   // weapon over.
   set;
   internal get;
  }

  /// <summary>
  /// Gets or sets the amount of ammo currently in the clip, available for firing before needing a reload.
  /// </summary>
  /// <value>The amount of ammunition in the clip.</value>
  public short AmmoInClip
  {
   get;
   set;
  }

  /// <summary>
  /// This property has no setter and no constructor assigns it, so it is always Ready.
  /// </summary>
  public WeaponState State
  {
   get;
  } = WeaponState.Ready;

  /// <summary>
  /// Moves this world weapon into the ped's inventory, then removes it from the world. Only Ammo is
  /// passed on; AmmoInClip is not.
  /// </summary>
  public void GiveTo(Ped ped)
  {
   ped.Inventory.GiveNewWeapon(Asset, Ammo, false);
   // Runs after the handover, so the weapon is never left both on the ground and in the inventory.
   Delete();
  }
 }

 /// <summary>
 /// Wraps nothing but a hash, so copies with the same hash behave identically, including their
 /// loaded state.
 /// </summary>
 [Serializable]
 public struct WeaponAsset : IHashedAsset
 {
  /// <summary>
  /// Any hash is accepted here; IsValid says whether it names a weapon.
  /// </summary>
  public WeaponAsset(UInt32 hash) => Hash = hash;

  /// <summary>
  /// Initializes a new instance of the <see cref="WeaponAsset"/> struct.
  /// </summary>
  /// <param name="weaponName">The model name.</param>
  /// <exception cref="System.ArgumentNullException"><paramref name="weaponName"/> is null or empty.</exception>
  public WeaponAsset(String weaponName) : this(Game.GetHashKey(string.IsNullOrEmpty(weaponName) ? throw new ArgumentNullException(nameof(weaponName)) : weaponName)) { }

  public UInt32 Hash
  {
   get;
  }

  /// <summary>
  /// Shared by every WeaponAsset value and keyed by hash. Each access locks it because assets may
  /// be loaded from several threads. As a set, it makes a second Load a no-op, and one Dismiss
  /// clears the hash however many Loads came before.
  /// </summary>
  private static readonly System.Collections.Generic.HashSet<uint> Loaded = new System.Collections.Generic.HashSet<uint>();

  /// <summary>
  /// Gets the flag indicating whether the asset is loaded.
  /// </summary>
  public bool IsLoaded
  {
   // The bool is marshalled as a single byte for native callers.
   [return: MarshalAs(UnmanagedType.U1)]
   get { lock (Loaded) return Loaded.Contains(Hash); }
  }

  /// <summary>
  /// True only when the game's model for this hash is a weapon. Load and Dismiss throw when this is
  /// false.
  /// </summary>
  public bool IsValid
  {
   // The bool is marshalled as a single byte, as for IsLoaded.
   [return: MarshalAs(UnmanagedType.U1)]
   get => new Model(Hash).IsWeapon;
  }

  /// <summary>
  /// Loads this instance.
  /// <para>Note: Any unused models (ones not attached to a spawned object, a vehicle, ped, etc.) will be unloaded automatically when no longer in use.</para>
  /// </summary>
  /// <exception cref="Rage.InvalidHandleableException">The model is not valid.</exception>
  public void Load() { if (!IsValid) throw new Exceptions.InvalidHandleableException($"0x{Hash:X8} is not a weapon of the game."); lock (Loaded) Loaded.Add(Hash); }

  /// <summary>
  /// Loads this instance and blocks until it is loaded.
  /// <para>Note: Any unused models (ones not attached to a spawned object, a vehicle, ped, etc.) will be unloaded automatically when no longer in use.</para>
  /// </summary>
  /// <exception cref="Rage.InvalidHandleableException">The model is not valid.</exception>
  public void LoadAndWait() => Load();

  /// <summary>
  /// Attempts to dismiss this instance from the game's resources.
  /// <para>Note: Any unused models (ones not attached to a spawned object, a vehicle, ped, etc.) will be unloaded automatically when no longer in use; forcibly unloading may result in a crash.</para>
  /// </summary>
  /// <exception cref="Rage.InvalidHandleableException">The weapon asset is not valid.</exception>
  public void Dismiss() { if (!IsValid) throw new Exceptions.InvalidHandleableException($"0x{Hash:X8} is not a weapon of the game."); lock (Loaded) Loaded.Remove(Hash); }

  /// <summary>
  /// Performs an implicit conversion from <see cref="System.String"/> to <see cref="WeaponAsset"/>.
  /// </summary>
  /// <param name="weaponName">The full model name.</param>
  /// <returns>
  /// The result of the conversion.
  /// </returns>
  public static implicit operator WeaponAsset(String weaponName) => new WeaponAsset(weaponName);

  /// <summary>
  /// Performs an implicit conversion from <see cref="System.UInt32"/> to <see cref="WeaponAsset"/>.
  /// </summary>
  /// <param name="hash">The model hash.</param>
  /// <returns>
  /// The result of the conversion.
  /// </returns>
  public static implicit operator WeaponAsset(UInt32 hash) => new WeaponAsset(hash);

  /// <summary>
  /// Performs an implicit conversion from <see cref="WeaponAsset"/> to <see cref="System.UInt32"/>.
  /// </summary>
  /// <param name="asset">The asset.</param>
  /// <returns>
  /// The result of the conversion.
  /// </returns>
  public static implicit operator UInt32(WeaponAsset asset) => asset.Hash;

  /// <summary>
  /// Performs an implicit conversion from <see cref="WeaponHash"/> to <see cref="WeaponAsset"/>.
  /// </summary>
  /// <param name="hash">The weapon hash.</param>
  public static implicit operator WeaponAsset(WeaponHash hash) => new WeaponAsset((uint)hash);

  /// <summary>
  /// Gets every weapon in the game's weapon list.
  /// </summary>
  public static WeaponAsset[] WeaponAssets => Model.Models.Where(model => model.IsWeapon).Select(model => new WeaponAsset(model.Hash)).ToArray();
 }
}
