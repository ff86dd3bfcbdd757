/*
 * Decides whether an entity-death or game-over record should advance a win-criteria quest, and if
 * so dispatches one unit of progress. ProcessRecord asks IsRelevant, which chains five checks with
 * && in a fixed order: record type, quest active, the record's entity not being the local player,
 * the configured match filters, and a final can-progress check. Later checks run only when every
 * earlier one passed. Config has to be assigned before any record arrives, because the quest id
 * and all filters come from it.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Quests;

namespace BravoNor.Game
{
    public class WinCriteriaQuestEventRecordProcessor : DataBagRecordProcessor
    {
        // can't inject into constructor with this due to integration test injection limitations
        public WinCriteriaQuestEventConfig Config;

        [Inject]
        public GameConfig GameConfig { private get; set; }
        
        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        public void ProcessRecord(DataBagRecord record)
        {
            if (IsRelevant(record))
            {
                // Each relevant record counts as exactly one unit of progress for the quest in
                // Config.
                RecordQuestProgressSignal.Dispatch(Config, 1);
            }
        }

        public bool IsRelevant(DataBagRecord record)
        {
            return ProcessesType(record.RecordType) &&
                   QuestProvider.IsActive(Config.QuestId) &&
                   LocalPlayerDidntLose(record) &&
                   MatchesCriteria() &&
                   QuestProgressUtils.CanProgress(Config.QuestId);
        }

        public bool MatchesCriteria()
        {
            // A PVE quest rejects PvP matches and a PVP quest rejects non-PvP matches. Any other
            // GameType value passes this step untouched.
            if (Config.GameType == GameType.PVE && MatchType.IsPvp()  ||
                Config.GameType == GameType.PVP && !MatchType.IsPvp() )
            {
                return false;
            }
            
            // FactionType.All turns the faction filter off.
            if (Config.Faction != FactionType.All && GameModel.GetLocalPlayerFaction() != Config.Faction)
            {
                return false;
            }

            // Colorless turns the color filter off. Otherwise the selected hero's Colors and
            // Config.Color are tested bitwise, and the step passes if they share any bit.
            if (Config.Color != Engine.Components.CardColor.Colorless)
            {
                var heroConfig = HeroDataService.GetHero(GameConfig.PlayerSelectionData.HeroId);
                if ((heroConfig.Colors & Config.Color) == 0)
                {
                    return false;
                }
            }

            // An empty HeroId accepts any hero. Otherwise the selected hero id must match exactly.
            if (Config.HeroId != string.Empty && GameConfig.PlayerSelectionData.HeroId != Config.HeroId)
            {
                return false;
            }
            
            return true;
        }

        public bool LocalPlayerDidntLose(DataBagRecord loseRecord)
        {
            // Both accepted record types are read through the same ENTITY_ID key. If that entity
            // is the local player, the record is treated as a loss and the quest does not advance.
            var losingEntityId = loseRecord.GetEntityId(RecordKey.ENTITY_ID);
            return !GameModel.IsLocalPlayer(losingEntityId);
        }

        public bool ProcessesType(RecordType type)
        {
            return type == RecordType.ENTITY_DIES || type == RecordType.GAME_OVER;
        }
    }
}
