using Rage.Native;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Rage
{
 [Serializable]
 public sealed class Weapon : Object
 {
  public extern Weapon(WeaponAsset weaponAsset, Vector3 position, int ammoCount);

  internal extern Weapon(PoolHandle handle);

  public extern WeaponAsset Asset
  {
   get;
  }

  /// <summary>
  /// Sets the total amount of ammo in the weapon that can be reloaded before depleting the reserve.
  /// </summary>
  /// <value>The total amount of ammunition.</value>
  public extern short Ammo
  {
   set;
  }

  /// <summary>
  /// Gets or sets the amount of ammo currently in the clip, available for firing before needing a reload.
  /// </summary>
  /// <value>The amount of ammunition in the clip.</value>
  public extern short AmmoInClip
  {
   get;
   set;
  }

  public extern WeaponState State
  {
   get;
  }

  public extern void GiveTo(Ped ped);
 }

 [Serializable]
 public struct WeaponAsset : IHashedAsset
 {
  public extern WeaponAsset(UInt32 hash);

  /// <summary>
  /// Initializes a new instance of the <see cref="WeaponAsset"/> struct.
  /// </summary>
  /// <param name="weaponName">The model name.</param>
  /// <exception cref="System.ArgumentNullException"><paramref name="weaponName"/> is null or empty.</exception>
  public extern WeaponAsset(String weaponName);

  public extern UInt32 Hash
  {
   get;
  }

  /// <summary>
  /// Gets the flag indicating whether the asset is loaded.
  /// </summary>
  public extern bool IsLoaded
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  public extern bool IsValid
  {
   [return: MarshalAs(UnmanagedType.U1)]
   get;
  }

  /// <summary>
  /// Loads this instance.
  /// <para>Note: Any unused models (ones not attached to a spawned object, a vehicle, ped, etc.) will be unloaded automatically when no longer in use.</para>
  /// </summary>
  /// <exception cref="Rage.InvalidHandleableException">The model is not valid.</exception>
  public extern void Load();

  /// <summary>
  /// Loads this instance and blocks until it is loaded.
  /// <para>Note: Any unused models (ones not attached to a spawned object, a vehicle, ped, etc.) will be unloaded automatically when no longer in use.</para>
  /// </summary>
  /// <exception cref="Rage.InvalidHandleableException">The model is not valid.</exception>
  public extern void LoadAndWait();

  /// <summary>
  /// Attempts to dismiss this instance from the game's resources.
  /// <para>Note: Any unused models (ones not attached to a spawned object, a vehicle, ped, etc.) will be unloaded automatically when no longer in use; forcibly unloading may result in a crash.</para>
  /// </summary>
  /// <exception cref="Rage.InvalidHandleableException">The weapon asset is not valid.</exception>
  public extern void Dismiss();

  /// <summary>
  /// Performs an implicit conversion from <see cref="System.String"/> to <see cref="WeaponAsset"/>.
  /// </summary>
  /// <param name="weaponName">The full model name.</param>
  /// <returns>
  /// The result of the conversion.
  /// </returns>
  public static extern implicit operator WeaponAsset(String weaponName);

  /// <summary>
  /// Performs an implicit conversion from <see cref="System.UInt32"/> to <see cref="WeaponAsset"/>.
  /// </summary>
  /// <param name="hash">The model hash.</param>
  /// <returns>
  /// The result of the conversion.
  /// </returns>
  public static extern implicit operator WeaponAsset(UInt32 hash);

  /// <summary>
  /// Performs an implicit conversion from <see cref="WeaponAsset"/> to <see cref="System.UInt32"/>.
  /// </summary>
  /// <param name="asset">The asset.</param>
  /// <returns>
  /// The result of the conversion.
  /// </returns>
  public static extern implicit operator UInt32(WeaponAsset asset);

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
