/*
 * Pairs a card id with its index in the requested list for one load.
 */
using BravoNor.Game;

namespace BravoNor.HeroSelect
{
	public class HeroRewardChoiceScreenCardViewConfig
	{
		public int CardId;
		public int CardIndex;
	}
}
