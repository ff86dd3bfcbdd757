/*
 * Lists quest event kinds; Invalid is 0, so an unassigned value reads as Invalid.
 */
namespace BravoNor.CopernicusEvents {
	public enum CopernicusQuestEventType
	{
		Invalid,
		Issued,
		Completed,
		Refreshed
	}
}
