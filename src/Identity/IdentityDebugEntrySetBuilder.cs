/*
 * Adds identity details to a debug menu entry set as slash-separated labels. These cover the
 * current identity or "Unknown", an id read from a bridge component, each logged-in authenticator,
 * and the conflict status with one choice action per conflicting id. A final action shows the
 * current auth token.
 */
using BravoNor.Utilities;
using BravoNor.Engine;

namespace BravoNor.Identity
{
	public class IdentityDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public IdentityFinderService IdentityFinderService { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set;}

		[Inject]
		public IdentityConflictManager IdentityConflictManager { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			AddCurrentId(entrySet);
			AddSynergyId(entrySet);
			AddKnownAuthenticators(entrySet);
			AddConflictInfo(entrySet);
			AddNodeForCurrentAuthToken(entrySet);
		}

		private void AddCurrentId(DebugMenuEntrySet entrySet)
		{
			// GetIdentity is called only when HasIdentity is true, so a missing identity shows as
			// "Unknown".
			string currentId = IdentityProvider.HasIdentity() ? IdentityProvider.GetIdentity() : "Unknown";

			string idResult = "Identity/Current ID: " + currentId;
			entrySet.AddInfoEntry(idResult);
		}

		private void AddSynergyId(DebugMenuEntrySet entrySet)
		{
			string synergyId = NimbleBridge_SynergyIdManager.GetComponent().GetSynergyId();
			if (string.IsNullOrEmpty(synergyId))
			{
				synergyId = "Unknown";
			}

			string synergyIdResult = "Identity/Synergy ID: " + synergyId;
			entrySet.AddInfoEntry(synergyIdResult);
		}

		private void AddKnownAuthenticators(DebugMenuEntrySet entrySet)
		{
			var authenticators = NimbleBridge_NexusService.GetComponent().GetLoggedInAuthenticators();

			foreach(var authenticator in authenticators)
			{
				entrySet.AddInfoEntry("Identity/Logged In Authenticators/" + authenticator);
			}
		}

		private void AddConflictInfo(DebugMenuEntrySet entrySet)
		{
			bool hasConflict = IdentityConflictManager.HasConflict();
			string result = string.Format("Identity/Has Conflict: {0}", hasConflict);
			entrySet.AddInfoEntry(result);

			if (!hasConflict)
			{
				// Without a conflict, only the status line is added and no choice actions.
				return;
			}

			string[] conflictedIds = IdentityConflictManager.GetConflictingIds();
			for(int idx = 0; idx < conflictedIds.Length; ++idx)
			{
				// Copying to a local gives each lambda its own id; capturing idx instead would
				// make every action read its final value, which is past the array end.
				string localId = conflictedIds[idx];
				entrySet.AddActionEntry("Identity/Conflicting IDs/Choose " + conflictedIds[idx], () => { IdentityConflictManager.ResolveConflict(localId); });
			}
		}

		private void AddNodeForCurrentAuthToken(DebugMenuEntrySet entrySet)
		{
			// The label shows the token as it was when the entries were built; the action reads it
			// again when chosen and logs it on the "ID" channel.
			entrySet.AddActionEntry("Identity/Auth Token: " + IdentityFinderService.GetCurrentAuthToken(), () => { ChannelLogger.LogDebug("ID", "Current auth token: " + IdentityFinderService.GetCurrentAuthToken()); });
		}
	}
}
