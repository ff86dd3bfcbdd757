/*
 * Gives each funnel step an explicit int value, and the values rise strictly in declared order.
 * Numeric comparison therefore follows step order, and a cast to int gives, for example, 1100 for
 * OpenPacks1.
 */
namespace BravoNor.CopernicusEvents
{
	public enum CopernicusFunnelEventsVersionThree
	{
		NoEventsCompleted = 0,
		GameStarts = 1,
		AgeGatePop = 200,
		AgeGateClose = 300,
		ReturningPlayer = 350,
		LoadProgress = 360,
		LoginSuccess = 370,
		ChooseProfile = 380,
		FirstComicStart = 400,
		FirstComicClose = 500,
		PlaceFirstPeashooterHitPlay = 600,
		PlaceSecondTurnHitPlay = 700,
		SecondComicStart = 800,
		SecondComicClose = 900,
		PrecisionBlast = 950,
		Growshroom = 1000,
		Fertilizer = 1050,
		PlantsWin = 1075,
		OpenPacks1 = 1100,
		TeamEditor1 = 1150,
		AddPlantCards1 = 1200,
		StartSecondLevel = 1250,
		SuperblockExplanation = 1300,
		Teamup = 1350,
		OpenPacks2 = 1400,
		TeamEditor2 = 1450,
		AddPlantCards2 = 1500,
		StartThirdLevel = 1550,
		ZombieTricks = 1600,
		TurnExplanation = 1650,
		HighGroundExplanation = 1700,
		AquaticExplanation = 1750,
		Turn5Starts = 1800,
		OpenPacks3 = 1850,
		TeamEditor3 = 1900,
		AddPlantCards3 = 1950,
		RemovePeashooter = 2000,
		AddPeashooter = 2050,
		ThirdComicStart = 2100,
		ThirdComicClose = 2150,
		LandingScreenAppears = 2200,
		/// <summary>
		/// Values jump here from 2200 to 3200; casting an unlisted int from a gap, such as 2500,
		/// still compiles but names no member.
		/// </summary>
		UnlockPlantHero2 = 3200,
		UnlockZombieHq = 3400,
		UnlockMulligan = 3500,
		UnlockZombieHero2 = 3600,
		UnlockPlantHero3 = 3700,
		UnlockZombieHero3 = 3800,
		UsernamePrompt = 4000,
		UsernameInput = 4100,
		StartPvP = 4200
	}
}
