/*
 * Advances a PvE node quest by one when a record names the opposing player and the game's
 * progression node matches the configured node. ProcessesType admits only entity-death and
 * game-over records. ProcessRecord does not recheck the type itself. Config must be set before
 * records arrive.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Records;
using BravoNor.Quests;

namespace BravoNor.Game
{
    public class WinPvENodeQuestEventRecordProcessor : DataBagRecordProcessor
    {
        // can't inject into constructor with this due to integration test injection limitations
        public WinPvENodeQuestEventConfig Config;

        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }
        
        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        public void ProcessRecord(DataBagRecord record)
        {
            if (IsForOpposingPlayer(record) && IsForCorrectNode())
            {
                RecordQuestProgressSignal.Dispatch(Config, 1);
            }
        }

        public bool ProcessesType(RecordType type)
        {
            return type == RecordType.ENTITY_DIES || type == RecordType.GAME_OVER;
        }

        private bool IsForCorrectNode()
        {
            return GameConfig.ProgressionNode.NodeId == Config.NodeId;
        }

        private bool IsForOpposingPlayer(DataBagRecord record)
        {
            // The record's ENTITY_ID is read as an int and compared with the opponent's player id.
            return record.GetInt(RecordKey.ENTITY_ID) == GameModel.OpponentPlayerId;
        }
    }
}
