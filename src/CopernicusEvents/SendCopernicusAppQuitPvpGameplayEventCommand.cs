/*
 * Sends a PvP gameplay row marking a match as ended by quitting the app, using the match id left
 * in persisted local data. Nothing is sent when the user has no identity or no match id is stored.
 * After sending, the stored id is cleared and persisted, so the same match is reported only once.
 */
using System.Collections;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
	public class SendCopernicusAppQuitPvpGameplayEventCommand : HeroesCommand
	{
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		[Inject]
		public CopernicusClient CopernicusClient { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		/// <summary>
		/// Base payload fields dropped from this row before the match fields are added.
		/// </summary>
		private static readonly string[] ExcludedFields = { "TransactionCount",
                                                            "OSVersion",
                                                            "HardwareVersion",
                                                            "Connected",
															"LifetimeGames",
                                                            "FUEComplete"
															};
		public override void Execute()
		{
            // Don't track gameplay events for users without an identity
            if (!IdentityProvider.HasIdentity()) { return; }

            LocalData localData = LocalDataProvider.GetLocalData();

            string matchId = localData.LastKnownPvpMatchId;

            if (string.IsNullOrEmpty(matchId)) { return; }

            // Sending comes before the wipe, so an exception while sending skips the wipe and
            // leaves the id stored.
            SendData(matchId);
			WipePersistedLocalData();
		}

		void WipePersistedLocalData()
		{
			LocalDataProvider.GetLocalData().LastKnownPvpMatchId = string.Empty;
			LocalDataProvider.PersistLocalData();
		}

		void SendData(string matchId)
		{
			Hashtable data = CopernicusClient.GetBasePayload().ExceptKeys(ExcludedFields);
			data.Add("MatchID", matchId);
			data.Add("EndOfGameStateString", CopernicusGameplayEndOfGameState.QuitApp.ToString());

			CopernicusClient.SendMetric("Gameplay_PvP", data);
		}
	}
}
