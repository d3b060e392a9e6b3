namespace Rage
{
    /// <summary>
    /// The firing pattern for a given <see cref="Ped"/>.
    /// </summary>
    public enum FiringPattern : uint
    {
        /// <summary>
        /// The underlying type is uint because several values, such as 3607063905, exceed int's
        /// maximum of 2147483647 and would not compile as int constants.
        /// </summary>
        BurstFire                       = 3607063905, //BURST_FIRE
        BurstFireInCover                = 40051185, //BURST_FIRE_IN_COVER
        BurstFireDriveby                = 3541198322, //BURST_FIRE_DRIVEBY
        FromGround                      = 577037782, //FROM_GROUND
        DelayFireByOneSecond            = 2055493265, //DELAY_FIRE_BY_ONE_SECOND
        FullAutomatic                   = 3337513804, //FULL_AUTO
        SingleShot                      = 1566631136, //SINGLE_SHOT
        BurstFirePistol                 = 2685983626, //BURST_FIRE_PISTOL
        BurstFireSMG                    = 3507334638, //BURST_FIRE_SMG
        BurstFireRifle                  = 2624893958, //BURST_FIRE_RIFLE
        BurstFireMG                     = 3044263348, //BURST_FIRE_MG
        /// <summary>
        /// C# has no octal literals, so the leading zero is ignored and this value is decimal
        /// 12239771.
        /// </summary>
        BurstFirePumpShotgun            = 012239771, //BURST_FIRE_PUMPSHOTGUN
        BurstFireHelicopter             = 2437838959, //BURST_FIRE_HELI
        BurstFireMicro                  = 1122960381, //BURST_FIRE_MICRO
        BurstFireShortBursts = 445831135, //BURST_FIRE_SHORT_BURSTS
        BurstFireSlowFireTank           = 3804904049, //BURST_FIRE_TANK_SLOW
    }
}
