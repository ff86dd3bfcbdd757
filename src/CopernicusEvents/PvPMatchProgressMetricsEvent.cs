/*
 * Lists fourteen match progress events, from MatchMakingStart (0) to InGame (13); several stages
 * pair a Start member with an Error member.
 */
namespace BravoNor.CopernicusEvents {
	public enum PvPMatchProgressMetricsEvent
	{
		MatchMakingStart,
		MatchMakingCancel,
		MatchPollingStart,
		MatchPollingError,
		CreateChallengeStart,
		CreateChallengeError,
		MatchMade,
		MatchMakingError,
		ImHereStart,
		ImHereError,
		InitGameStart,
		InitGameError,
		PreGame,
		InGame
	}
}
