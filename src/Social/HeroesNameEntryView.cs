/*
 * Unity view holding the AntFarm name entry and sound signal names for three name-entry failures.
 */
using AntFarm;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class HeroesNameEntryView : View
	{
		public NameEntryView NameEntryView;
		public string InvalidNameEnteredSoundSignal;
		public string DuplicateNameEnteredSoundSignal;
		public string NotConnectedSoundSignal;
	}
}
