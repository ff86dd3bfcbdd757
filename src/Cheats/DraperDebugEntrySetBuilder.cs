using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Switches the test attribute sent with ad requests, so test ads can be targeted.
	/// </summary>
	public class DraperDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddToggleEntry("Draper/Client Test Attribute", DebugConfig.DraperClientTestAttribute,
				value => DebugConfig.DraperClientTestAttribute = value);
		}
	}
}
