/*
 * Adds debug-menu entries for the social service: two cheat actions, a presence-status info line
 * and a button that starts identity-reconciliation data fetching with one fixed persona ID.
 */
using System.Collections.Generic;
using BravoNor.Social;
using BravoNor.Utilities;

namespace BravoNor.Identity
{
	public class SocialDebugEntrySetBuilder: DebugEntrySetBuilder
	{
		public SocialDebugEntrySetBuilder() { }

		[Inject]
		public SocialService SocialService { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			// SocialService must already be injected when AddEntries runs, because these method
			// groups and the status read use it right away.
			entrySet.AddActionEntry("Social/ Show Cheat Menu", (SocialService.CheatShowMenu));
			entrySet.AddActionEntry("Social/Reset DisplayName", (SocialService.CheatResetPersonaName));
			AddCurrentStatus(entrySet);
			AddFakeContactPgsForPlayerDataButton(entrySet);
		}

		private void AddCurrentStatus(BravoNor.Utilities.DebugMenuEntrySet entrySet)
		{

			var currentStatus = SocialService.GetPresenceStatusKey();
			// This text is built once, when the entry is added, so it is not refreshed by this
			// code; a null or empty key reads "<NEVER SET>".
			var displayStatus = "Social/Current Presence: " +
			                    (string.IsNullOrEmpty(currentStatus) ? "<NEVER SET>" : currentStatus);
			entrySet.AddInfoEntry(displayStatus);
		}


		private void AddFakeContactPgsForPlayerDataButton(BravoNor.Utilities.DebugMenuEntrySet entrySet)
		{
			// The lambda captures this one list, so every click passes the same instance.
			var personaIDs = new List<string>
			{
				"1000100010001"
			};
			entrySet.AddActionEntry("Social/Fake PGS call",
				() => SocialService.Cheat_StartFetchDataForIdentityReconciliationSignal(personaIDs));
		}
	}
}
