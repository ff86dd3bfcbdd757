/*
 * Collects the fixed set of player attributes, each stored as a string under a literal key. They
 * cover identity and build info, age compliance, install age, gems and silver, win and loss
 * streaks, session wins, quest state, days since several events, and minutes since the last ad.
 * GetAttributes fills one dictionary in a set order. Each helper reads one source (user tags and
 * dates, local data, inventory, quest services or the ad tracker) and formats its number. Every
 * key is a distinct literal, so none of the Add calls can collide.
 */
using System;
using System.Collections.Generic;
using BravoNor.AgeGate;
using BravoNor.Cheats;
using BravoNor.Common.Progression;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Swrve;
using System.Text;
using BravoNor.Quests;
using BravoNor.Game;

namespace BravoNor.Draper
{
	public class StaticDraperAttributesProvider: DraperAttributesProviderInterface
	{
		/// <summary>
		/// Two decimal places, so 3.456 days is written as "3.46"; the decimal separator follows
		/// the current culture.
		/// </summary>
		private const string DAYS_SINCE_INSTALL_FORMAT = "F2";
		/// <summary>
		/// Plain integer digits with a leading minus for negatives, so 1234 gives "1234" with no
		/// group separators.
		/// </summary>
		private const string INTEGER_FORMAT = "D";

		[Inject]
		public AgeValidationService AgeValidationService { private get; set; }

		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		[Inject]
		public BuildInfoProvider BuildInfoProvider { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		[Inject]
		public SilverCardsInfoProvider SilverCardsInfoProvider { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		[Inject]
		public SwrveCampaignGroupHolder SwrveCampaignGroupHolder { private get; set; }

		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }

		[Inject]
		public QuestProvider QuestProvider { private get; set; }

		[Inject]
		public ManifestVersion ManifestVersion { private get; set; }

		[Inject]
		public ITimeSinceLastDraperAdTracker TimeSinceLastDraperAdTracker { private get; set; }

		/// <summary>
		/// Returns a new dictionary on each call; if any source throws, the exception propagates
		/// and no partial dictionary is returned.
		/// </summary>
		public virtual Dictionary<string, string> GetAttributes()
		{
			Dictionary<string, string> attributes = new Dictionary<string, string>();

			// bool.ToString gives "True" or "False" for this attribute and for the other flag
			// attributes.
			attributes.Add("AgeVerified", AgeValidationService.IsAgeCompliant().ToString());
			attributes.Add("AssetVersion", ManifestVersion.GetValue().ToString());
			attributes.Add("uuid", IdentityProvider.GetIdentity());
			attributes.Add("ClientTest", DebugConfig.DraperClientTestAttribute.ToString());
			attributes.Add("ClientVersion", BuildInfoProvider.GetBuildVersion());
			attributes.Add("DaysSinceInstall", GetDaysSinceInstall());
			attributes.Add("PrimarySide", GetPrimarySide());
			attributes.Add("TotGems", GetTotalGems());
			attributes.Add("TotPlantPvEWins", GetTotalPlantPvEWinsString());
			attributes.Add("TotZombiePvEWins", GetTotalZombiesPvEWinsString());
			// Streak values come from local data kept by PveWinLossUpdater and PvpWinLossUpdater;
			// after any update by those updaters, one value of each win/loss pair is 0.
			attributes.Add("ConsecutivePVEWins", GetConsecutivePveWinsString());
			attributes.Add("ConsecutivePVPWins", GetConsecutivePvpWinsString());
			attributes.Add("ConsecutivePVELoss", GetConsecutivePveLossesString());
			attributes.Add("ConsecutivePVPLoss", GetConsecutivePvpLossesString());
			// Session win counts are zeroed by InitializeWinsSinceSessionStartDraperCommand and
			// raised by UpdateWinsSinceSessionStartDraperCommand.
			attributes.Add("SessionWinsP", GetPlantWinsSinceSessionStartString());
			attributes.Add("SessionWinsZ", GetZombieWinsSinceSessionStartString());
			attributes.Add("gamesPlayed", GetTotalGamesPlayed());
			attributes.Add("SilverCardsOwned", GetTotalSilverCardsOwnedString());
			attributes.Add("Silver", GetAvailableSilver());
			attributes.Add("TotQuestComplete", GetTotalQuestCompletionsString());
			attributes.Add("DaysSinceLastQuest", GetDaysSinceLastQuestCompleted());
			attributes.Add("AbTests", SwrveCampaignGroupHolder.GetGroupsForDraper());
			attributes.Add("Rated", HasPlayerClickedOnRateUsAd());
			// Reads the date stored by RecordLastPvpDateForDraperCommand.
			attributes.Add("DaysSincePvP", GetDaysSinceLastPvpString());
			attributes.Add("Currency", GetLocalCurrency());
			attributes.Add("QuestLinearProgression", QuestProgressUtils.GetLinearQuestProgress().ToString(INTEGER_FORMAT));
			attributes.Add("QuestsActive", GetActiveQuestsString());
			// Reports int.MaxValue when no ad has been shown since the session started.
			attributes.Add("TimeSinceAd", GetMinutesSinceLastAdString());
			attributes.Add("DaysSinceLastSession", GetDaysSinceLastSessionString());

			return attributes;
		}

		private string GetDaysSinceInstall()
		{
			// Uses the system clock directly rather than DateTimeFactory, unlike the other
			// elapsed-time helpers, and the span is not rounded before formatting.
			TimeSpan timeSinceInstall = DateTime.UtcNow.Subtract(PlayerInventoryHolder.GetLocalPlayerInventory().GetInstallDateTime());

			return timeSinceInstall.TotalDays.ToString(DAYS_SINCE_INSTALL_FORMAT);
		}

		private string GetPrimarySide()
		{
			int plantTagValue = UserService.GetTagValue(UserTag.PlantSessions);
			int zombieTagValue = UserService.GetTagValue(UserTag.ZombieSessions);

			// A tie goes to zombies, including 0 against 0 for a new player.
			return plantTagValue > zombieTagValue ? "plants" : "zombies";
		}

		private string GetTotalGems()
		{
			PlayerInventory localPlayerInventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();
			// Adds the GemsEarned and GemsPurchased fields, so 40 earned and 10 purchased give
			// "50".
			int totalGems = localPlayerInventory.GemsEarned + localPlayerInventory.GemsPurchased;

			return totalGems.ToString(INTEGER_FORMAT);
		}

		private string GetTotalPlantPvEWinsString()
		{
			return GetTagValue(UserTag.TotalPlantPvEWins);
		}

		/// <summary>
		/// Shared by every tag-based count: reads the tag's integer and formats it with
		/// INTEGER_FORMAT.
		/// </summary>
		private string GetTagValue(UserTag tag)
		{
			int totalPlantPvEWins = UserService.GetTagValue(tag);
			string totalPlantPvEWinsString = totalPlantPvEWins.ToString(INTEGER_FORMAT);

			return totalPlantPvEWinsString;
		}

		private string GetTotalZombiesPvEWinsString()
		{
			return GetTagValue(UserTag.TotalZombiePvEWins);
		}

		private string GetConsecutiveWinsString()
		{
			string consecutiveWinsString = string.Format("{0},{1}", GetConsecutivePveWinsString(), GetConsecutivePvpWinsString());

			return consecutiveWinsString;
		}

		private string GetConsecutiveLossesString()
		{
			string consecutiveLossesString = string.Format("{0},{1}", GetConsecutivePveLossesString(), GetConsecutivePvpLossesString());

			return consecutiveLossesString;
		}

		private string GetConsecutivePveWinsString()
		{
			int consecutivePveWins = LocalDataProvider.GetLocalData().ConsecutivePveWins;
			string consecutivePveWinsString = consecutivePveWins.ToString(INTEGER_FORMAT);

			return consecutivePveWinsString;
		}

		private string GetConsecutivePvpWinsString()
		{
			int consecutivePvpWins = LocalDataProvider.GetLocalData().ConsecutivePvpWins;
			string consecutivePvpWinsString = consecutivePvpWins.ToString(INTEGER_FORMAT);

			return consecutivePvpWinsString;
		}

		private string GetConsecutivePveLossesString()
		{
			int consecutivePveLosses = LocalDataProvider.GetLocalData().ConsecutivePveLosses;
			string consecutivePveLossesString = consecutivePveLosses.ToString(INTEGER_FORMAT);

			return consecutivePveLossesString;
		}

		private string GetConsecutivePvpLossesString()
		{
			int consecutivePvpLosses = LocalDataProvider.GetLocalData().ConsecutivePvpLosses;
			string consecutivePvpLossesString = consecutivePvpLosses.ToString(INTEGER_FORMAT);

			return consecutivePvpLossesString;
		}

		private string GetPlantWinsSinceSessionStartString()
		{
			int wins = LocalDataProvider.GetLocalData().PlantWinsSinceSessionStart;

			return wins.ToString(INTEGER_FORMAT);
		}

		private string GetZombieWinsSinceSessionStartString()
		{
			int wins = LocalDataProvider.GetLocalData().ZombieWinsSinceSessionStart;

			return wins.ToString(INTEGER_FORMAT);
		}

		private string GetTotalGamesPlayed()
		{
			// Games played is the sum of the same two session tags that decide PrimarySide.
			int plantSessions = UserService.GetTagValue(UserTag.PlantSessions);
			int zombieSessions = UserService.GetTagValue(UserTag.ZombieSessions);
			int totalGames = plantSessions + zombieSessions;

			return totalGames.ToString(INTEGER_FORMAT);
		}

		private string GetTotalSilverCardsOwnedString()
		{
			int totalSilverCardsOwned = SilverCardsInfoProvider.GetSilverCardsOwnedCount();

			return totalSilverCardsOwned.ToString(INTEGER_FORMAT);
		}

		private string GetAvailableSilver()
		{
			PlayerInventory inventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();
			string availableSilverString = inventory.GetAvailableSilver().ToString(INTEGER_FORMAT);

			return availableSilverString;
		}

		private string GetTotalQuestCompletionsString()
		{
			return GetTagValue(UserTag.TotalQuestCompletions);
		}

		private string GetDaysSinceLastQuestCompleted()
		{
			DateTime? dateCompleted = UserService.GetDate(NamedDates.DateOfLastQuestCompleted);
			return WholeDaysSincePlus1(dateCompleted).ToString(INTEGER_FORMAT);
		}

		private string GetDaysSinceLastPvpString()
		{
			DateTime? dateOfLastPvp = UserService.GetDate(NamedDates.DateOfLastPvP);
			return WholeDaysSincePlus1(dateOfLastPvp).ToString(INTEGER_FORMAT);
		}

		/// <summary>
		/// Null means the event never happened and gives 0. Otherwise it takes the floor of days
		/// plus one, so anything under a day gives 1 and 2.9 days gives 3, which keeps 0 distinct
		/// from "today".
		/// </summary>
		private int WholeDaysSincePlus1(DateTime? dateCompleted)
		{
			return dateCompleted != null ? (int) Math.Floor(DaysSinceDateTime((DateTime)dateCompleted) + 1) : 0;
		}

		private double DaysSinceDateTime(DateTime dateTime)
		{
			// Uses the injected clock, so a future date gives negative days, and -0.5 days then
			// becomes 0 after the plus one and floor.
			TimeSpan timeSinceDateTime = DateTimeFactory.UtcNow().Subtract(dateTime);
			return timeSinceDateTime.TotalDays;
		}

		private string HasPlayerClickedOnRateUsAd()
		{
			bool hasClickedOnRateUsAd = this.LocalDataProvider.GetLocalData().ClickedOnRateUsDraperAd;

			return hasClickedOnRateUsAd.ToString();
		}

		private string GetLocalCurrency()
		{
			string localCurrency = LocalDataProvider.GetLocalData().LocalCurrency;
			// Null and empty both become "Unknown", so the attribute always has a value.
			if (string.IsNullOrEmpty(localCurrency))
			{
				localCurrency = "Unknown";
			}

			return localCurrency;
		}

		private string GetActiveQuestsString()
		{
			List<string> unfinishedQuests = new List<string>();
			foreach (string questId in QuestProvider.GetActiveQuests())
			{
				// Quests whose updated state is closed are left out, and every other state counts
				// as active.
				if (QuestProgressUtils.GetUpdatedProgressionState(questId) != QuestProgression.ProgressionState.IS_CLOSED)
				{
					unfinishedQuests.Add(questId);
				}
			}

			StringBuilder stringBuilder = new StringBuilder();

			for (int i = 0; i < unfinishedQuests.Count; i++)
			{
				string currentQuest = unfinishedQuests[i].ToLowerInvariant();
				// A comma follows every id except the last, so ["QA","qB"] becomes "qa,qb" and no
				// active quests gives an empty string.
				stringBuilder.AppendFormat("{0}", (i < unfinishedQuests.Count - 1) ? (currentQuest + ",") : currentQuest);
			}

			return stringBuilder.ToString();
		}

		private string GetMinutesSinceLastAdString()
		{
			return TimeSinceLastDraperAdTracker.MinutesSinceLastAdShown.ToString();
		}

		private string GetDaysSinceLastSessionString()
		{
			DateTime? dateTimeOfLastSession = UserService.GetDate(NamedDates.DateOfLastSession);

			// A missing date reports "0", the same value as a session less than a day ago.
			if (dateTimeOfLastSession == null)
			{
				return "0";
			}

			TimeSpan timeSinceLastSession = DateTimeFactory.UtcNow() - (DateTime)dateTimeOfLastSession;
			// Truncates without the plus one used by WholeDaysSincePlus1, so 1.9 days gives 1.
			int daysSinceLastSession = (int)timeSinceLastSession.TotalDays;

			return daysSinceLastSession.ToString();
		}
	}
}
