/*
 * Lists nine end-of-game outcomes; Won is 0, so a default value reads as Won.
 */
namespace BravoNor.CopernicusEvents {
	public enum CopernicusGameplayEndOfGameState
	{
		Won,
		PlayerConceded,
		Lost,
		ServerError,
		NetworkError,
		OpponentConceded,
		OpponentDisconnected,
		QuitApp,
		PlayerInactivity
	}
}
