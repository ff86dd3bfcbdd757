/*
 * Lists thirteen pack-opening command kinds; with no explicit values they run from 0
 * (OneOfEachCard) to 12 (AllHeroes).
 */
namespace BravoNor.AutomationServer {
	public enum AutomationPackOpeningCommandType
	{
		OneOfEachCard,
		FourOfEachCard,
		FifthOfOneCard,
		OneThirdOfCardsOpenedUseless,
		FourOfAllR1Cards,
		FourOfAllR2Cards,
		FourOfAllR3Cards,
		FourOfAllR4Cards,
		RarityRatesR1,
		RarityRatesR2,
		RarityRatesR3,
		RarityRatesR4,
		AllHeroes
	}
}
