/*
 * Numbers the game's radio stations 0 to 18 without gaps, with Off set apart at 255, so Off falls
 * outside the range the stations use.
 */
namespace Rage
{
	/// <summary>
	/// A radio station of the game.
	/// </summary>
	public enum RadioStation
	{
		LosSantosRockRadio = 0,
		NonStopPopFM = 1,
		RadioLosSantos = 2,
		ChannelX = 3,
		WestCoastTalkRadio = 4,
		RebelRadio = 5,
		SoulwaxFM = 6,
		EastLosFM = 7,
		WestCoastClassics = 8,
		BlaineCountyRadio = 9,
		TheBlueArk = 10,
		WorldWideFM = 11,
		FlyLoFM = 12,
		TheLowdown = 13,
		RadioMirrorPark = 14,
		Space = 15,
		VinewoodBoulevardRadio = 16,
		SelfRadio = 17,
		TheLab = 18,
		Off = 255,
	}
}
