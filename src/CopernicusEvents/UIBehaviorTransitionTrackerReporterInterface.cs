/*
 * Reports the start and end of a transition under a shared string id; only the end call carries a
 * float duration.
 */
namespace BravoNor.CopernicusEvents {
	public interface UIBehaviorTransitionTrackerReporterInterface
	{
		void ReportStartTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen fromScreen, string additionalInfo);
		void ReportEndTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen toScreen, string additionalInfo, float duration);
	}
}
