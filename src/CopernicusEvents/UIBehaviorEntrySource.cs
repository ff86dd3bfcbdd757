/*
 * Lists sixteen entry sources; Unknown is 0, so an unassigned value reads as Unknown.
 */
namespace BravoNor.CopernicusEvents {
	public enum UIBehaviorEntrySource
	{
		Unknown,
		LandingScreen,
		ZombieHq,
		PlantHq,
		WinScreen,
		LossScreen,
		PostGameNextGameScreen,
		Almanac,
		HeroSelect,
		ReturningPlayer,
		Settings,
		FriendsList,
		GameCenterLogin,
		Collection,
		PvE,
		PvP
	}
}
