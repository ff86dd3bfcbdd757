/*
 * Lists thirteen timing steps, valued 0 (AppStart) to 12 (QuestScreen), each passed singly to
 * AutomationTimeRecorder.RecordTimingStep.
 */
namespace BravoNor.AutomationServer {
	public enum TimingStep
	{
		AppStart,
		FirstCommand,
		InitScreen,
		AgeGate,
		Prologue,
		GameStart,
		GameEnd,
		PostGameScreen,
		LandingScreen,
		ProgressionScreen,
		PackOpening,
		DeckEditor,
		QuestScreen
	}
}
