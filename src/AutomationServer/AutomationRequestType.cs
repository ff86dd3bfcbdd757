/*
 * Enumerates the request kinds with implicit values counting from 0; None is 0, so
 * default(AutomationRequestType) and any unassigned field read as None.
 */
namespace BravoNor.AutomationServer {
	public enum AutomationRequestType
	{
		None,
		Tap,
		Scroll,
		DragAndDrop,
		GetMessageHierarchy,
		KeepAlive,
		Quit,
		Screenshot,
		Cheat,
		Error,
		GetLocalizedText,
		GetProgressionConfiguration,
		GetUnlockedHeroes,
		StartGame,
		GetOffers,
		GetAllObjects,
		GetCardList,
		GetUserId,
		GetPackOpeningStats,
		GetLoadTimeList
	}
}
