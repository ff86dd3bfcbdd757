/*
 * Fills a debug menu entry set with one read-only line for the player id and two actions that
 * dispatch injected signals. The id is read at the moment the entries are built.
 */
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Shows the player id and offers clearing the data kept on this device.
	/// </summary>
	public class UserDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public ClearLocalDataSignal ClearLocalDataSignal { private get; set; }

		[Inject]
		public ResetCurrentUserSignal ResetCurrentUserSignal { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			// Falls back to "none" without calling GetIdentity when the provider has no identity.
			entrySet.AddInfoEntry("User/Player ID: " + (IdentityProvider.HasIdentity() ? IdentityProvider.GetIdentity() : "none"));
			entrySet.AddActionEntry("User/Clear Local Data", ClearLocalDataSignal.Dispatch);
			entrySet.AddActionEntry("User/Reset Current User", ResetCurrentUserSignal.Dispatch);
		}
	}
}
