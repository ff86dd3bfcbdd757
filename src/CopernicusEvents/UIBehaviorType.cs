/*
 * Lists UI behavior kinds; InvalidType is 0, so default(UIBehaviorType) is InvalidType rather than
 * a real behavior.
 */
namespace BravoNor.CopernicusEvents {
	public enum UIBehaviorType
	{
		InvalidType,
		GameCenter,
		FacebookLoginClick,
		FacebookLogout,
		FacebookLoginSuccess,
		StatsPage,
		TutorialSkip,
		GemStore,
		Almanac,
		Quest,
		Events,
		CardStore,
		ProfileReconClick,
		ProfileReconConfirm,
		Collection,
		TeamEditor
	}
}
