/*
 * Declares timing hooks: two take a float start time, one takes a TimingStep, and GetCurrentTime
 * returns a float of that same type.
 */
using BravoNor.Common;

namespace BravoNor.AutomationServer {
	public interface AutomationTimeRecorder
	{
		void RecordTransitionTime(ScreenRequest request, float startTime);

		void RecordTime(string name, float startTime);

		void RecordTimingStep(TimingStep step);

		float GetCurrentTime();
	}
}
