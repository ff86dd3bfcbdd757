/*
 * Lists twelve currency sources valued 0 to 11; PvEWin is 0 and is therefore the default.
 */
namespace BravoNor.CopernicusEvents {
	public enum CopernicusGameCurrencySource
	{
		PvEWin,
		PvELoss,
		PvPCasualWin,
		PvPCasualLoss,
		PvPRankedWin,
		PvPRankedLoss,
		WonGame,
		Purchase,
		OpenedPack,
		QuestComplete,
		PvpRankUp,
		PvpTierUp
	}
}
