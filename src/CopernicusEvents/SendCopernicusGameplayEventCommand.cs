/*
 * Builds and sends one gameplay row per finished match to the Copernicus backend, and the injected
 * event's IsPvPMatch flag chooses the PvP or PvE table. Execute starts from the client's base
 * payload with a few device and lifetime keys left out. It adds the fields both modes share (hero,
 * timing, end state, battery change, card lists), then the fields for that mode, and sends the
 * row. Only PvP rows go through the SendMetric overload that takes the sampling key provider.
 * Every extra field is added with Hashtable.Add, which throws if the key already exists, so none
 * of these keys may already be in the base payload.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Multiplayer.Config;
using BravoNor.PVP;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    ///  Sends a Gameplay Event to Copernicus backend. Gameplay events
    ///  report per player, per progressionNode (or per PvP match).
    /// </summary>
    public class SendCopernicusGameplayEventCommand : HeroesCommand
    {
        public const string PVP_TABLE_NAME = "Gameplay_PvP";
        public const string PVE_TABLE_NAME = "Gameplay_PvE";

        // Headers that are system-added.
        // "AssetVersion" is a Game Framework system header
        public const string ASSET_VERSION_KEY = "AssetVersion";
        // "MatchID" is not part of the platform common/system headers for PvAZ
        public const string MATCHID_KEY = "MatchID";
        // "EndOfGameStateString" is not part of the platform common/system headers for PvAZ
        public const string END_OF_GAME_STATE_STRING_KEY = "EndOfGameStateString";

        [Inject]
        public CopernicusGameplayEvent CopernicusGameplayEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public AssetBundleInfoProvider AssetBundleInfoProvider { private get; set; }

        [Inject]
        public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }

        public override void Execute()
        {
            // These base-payload keys are left out of both PvP and PvE gameplay rows.
            string[] excludeKeys = {"TransactionCount", "OSVersion", "HardwareVersion", "Connected", "LifetimeGames"};
            bool isPvpMatch = CopernicusGameplayEvent.IsPvPMatch;
            string tableName = GetTableName(isPvpMatch);

            Hashtable payload = CopernicusClient.GetBasePayload().ExceptKeys(excludeKeys);
            AddCommonPayloadItems(payload);

            if (isPvpMatch)
            {
                // FUEComplete is not part of Pvp metric definition
                payload.Remove("FUEComplete");
                AddPvpPayloadItems(payload);
                // PvP rows pass the injected sampling key provider along with the table name and
                // payload. PvE rows do not.
                CopernicusClient.SendMetric(tableName,
                    payload,
                    SamplingKeyProvider);
            }
            else
            {
                AddPvePayloadItems(payload);
                CopernicusClient.SendMetric(tableName, payload);
            }
        }

        /// <summary>
        /// Adds PvE-only fields: new Elo and its change, the progression and node played, gem
        /// counts, deck and the reward choices. Their keys differ from those in
        /// AddCommonPayloadItems, and any overlap would make Hashtable.Add throw.
        /// </summary>
        private void AddPvePayloadItems(Hashtable payload)
        {
            payload.Add("PvEElo", CopernicusGameplayEvent.NewPlayerElo);
            payload.Add("PvEEloChange", CopernicusGameplayEvent.PlayerEloChange);
            payload.Add("ProgressionID", CopernicusGameplayEvent.ProgressionId);
            payload.Add("NodeID", CopernicusGameplayEvent.NodeId);
            payload.Add("TimesHeroPowerUsed", CopernicusGameplayEvent.TimesHeroPowerUsed);
            payload.Add("TimesBlocked", CopernicusGameplayEvent.TimesBlocked);
            payload.Add("GemsCollected", CopernicusGameplayEvent.GemsEarned);
            payload.Add("CurrentGemBalance", CopernicusGameplayEvent.CurrentGemBalance);
            payload.Add("DeckID", CopernicusGameplayEvent.PlayerDeckId);
            payload.Add("RewardChoiceOne", CopernicusGameplayEvent.RewardChoiceOne);
            payload.Add("RewardChoiceTwo", CopernicusGameplayEvent.RewardChoiceTwo);
            payload.Add("RewardChosen", CopernicusGameplayEvent.RewardChosen);
        }

        /// <summary>
        /// Some PvP fields carry the same event values as PvE fields but under other key names:
        /// HeroPowerUsed instead of TimesHeroPowerUsed, AwardOffered1 instead of RewardChoiceOne.
        /// MatchID is filled from the event's PvpMatchId.
        /// </summary>
        private void AddPvpPayloadItems(Hashtable payload)
        {
            payload.Add(MATCHID_KEY, CopernicusGameplayEvent.PvpMatchId);
            payload.Add("LifetimePvPGames", CopernicusGameplayEvent.LifetimePvpGames);
            payload.Add("TimeToMatch", CopernicusGameplayEvent.TimeToMatch);
            payload.Add("HeroPowerUsed", CopernicusGameplayEvent.TimesHeroPowerUsed);
            payload.Add("AwardOffered1", CopernicusGameplayEvent.RewardChoiceOne);
            payload.Add("AwardOffered2", CopernicusGameplayEvent.RewardChoiceTwo);
            payload.Add("AwardChosen", CopernicusGameplayEvent.RewardChosen);
            payload.Add("DuplicatePlays", CopernicusGameplayEvent.NumDuplicatePlays);
            // The game mode is sent as its enum name, not its number.
            payload.Add("GameMode", CopernicusGameplayEvent.PvpGameMode.ToString());
            payload.Add("StarsEarned", CopernicusGameplayEvent.StarsEarned);
            payload.Add("StarBalance", CopernicusGameplayEvent.StarBalance);
            payload.Add("PlayerRank", CopernicusGameplayEvent.PlayerRank);
        }

        private void AddCommonPayloadItems(Hashtable payload)
        {
            payload.Add("HeroUsed", CopernicusGameplayEvent.HeroUsed);
            // The int cast truncates the seconds, so 12.9 s is sent as 12.
            payload.Add("GameTime", (int)CopernicusGameplayEvent.GameTimeSeconds);
            // System prefers EndOfGameState as Int, but sending Enum string as custom payload field to Copernicus backend.
            payload.Add("EndOfGameState", (int)CopernicusGameplayEvent.EndOfGameState);
            payload.Add(END_OF_GAME_STATE_STRING_KEY, CopernicusGameplayEvent.EndOfGameState.ToString());
            payload.Add("NumberOfRounds", CopernicusGameplayEvent.TurnCount);
            payload.Add("NetworkUp", CopernicusGameplayEvent.IsNetworkUp);
            // Records which asset bundle version was loaded when the match ended.
            payload.Add(ASSET_VERSION_KEY, AssetBundleInfoProvider.GetLoadedVersion());

            // BatteryPercentChange
            float? batteryDrain = CopernicusGameplayEvent.ReportBatteryLevelChange
                ? CopernicusGameplayEvent.BatteryLevelAtEnd - CopernicusGameplayEvent.BatteryLevelAtStart
                : null as float?;
            // The value is end minus start, so a drop from 80 to 72 is sent as -8. When
            // ReportBatteryLevelChange is false the key is still added, with a null value.
            payload.Add("BatteryPercentChange", batteryDrain);

            // Card Ids
            var playerCardIds = new List<int>(GetCardIds(CopernicusGameplayEvent.PlayerDeckData, CopernicusGameplayEvent.HeroUsed));
            // The List constructor drains both lazy iterators here, so any hero lookups inside
            // GetCardIds happen at this point.
            var oppCardIds = new List<int>(GetCardIds(CopernicusGameplayEvent.OpponentDeckData, CopernicusGameplayEvent.OpponentHeroId));

            for (int i = 0; i < playerCardIds.Count; i++)
            {
                // Keys are numbered from 1, so five player cards give PlayerCard1 through
                // PlayerCard5.
                payload.Add("PlayerCard" + (i + 1), playerCardIds[i]);
            }

            for (int i = 0; i < oppCardIds.Count; i++)
            {
                // The opponent's cards go under AICard keys in both PvE and PvP rows.
                payload.Add("AICard" + (i + 1), oppCardIds[i]);
            }
        }

        /// <summary>
        /// Lazily yields the deck's main card ids, then its superpower ids. These come from the
        /// deck's override list if it has entries, and otherwise from the default superpowers of
        /// the hero found by heroId. A null deck yields nothing. A null main list, or an empty or
        /// unknown hero id, only skips that part. Example: three main cards, an empty override list
        /// and a hero with two superpowers yield five ids.
        /// </summary>
        private IEnumerable<int> GetCardIds(DeckData deckData, string heroId)
        {
            if (deckData != null)
            {
                if (deckData.MainDeckCardIds != null)
                {
                    for (int i = 0; i < deckData.MainDeckCardIds.Count; i++)
                    {
                        yield return deckData.MainDeckCardIds[i];
                    }
                }

                if (deckData.SuperpowerOverrideCardIds.Count > 0)
                {
                    // override returns custom superpower cardIds.
                    for (int i = 0; i < deckData.SuperpowerOverrideCardIds.Count; i++)
                    {
                        yield return deckData.SuperpowerOverrideCardIds[i];
                    }
                }
                else
                {
                    // get hero's default superpower cardIds
                    var heroData = string.IsNullOrEmpty(heroId) ? null : HeroDataService.GetHero(heroId);
                    if (heroData != null)
                    {
                        for (int i = 0; i < heroData.SuperpowerCardIds.Count; i++)
                        {
                            yield return heroData.SuperpowerCardIds[i];
                        }
                    }
                }
            }
        }

        private string GetTableName(bool isPvP)
        {
            return isPvP ? PVP_TABLE_NAME : PVE_TABLE_NAME;
        }
    }
}
