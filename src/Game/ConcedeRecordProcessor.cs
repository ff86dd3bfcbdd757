/*
 * Marks the local player or the opponent as conceded, depending on whose player id the record
 * holds.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Shows who conceded; the game over follows.
    /// </summary>
    public class ConcedeRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            // Which side conceded is decided now; only the view call is deferred.
            bool isLocal = GameModel.IsLocalPlayer(record.GetEntityId(RecordKey.PlayerID));
            QueueChange(() => (isLocal ? BoardViews.GameView.LocalPlayer : BoardViews.GameView.OpponentPlayer).SetConceded());
        }
    }
}
