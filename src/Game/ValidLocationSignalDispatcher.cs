/*
 * Reports that a lane became playable, choosing the ally or opponent signal by whether the target
 * entity is allied with the local player. Only the lane id is sent; the target id decides which
 * signal fires but is not passed on.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Core.Utilities;
using BravoNor.Game;


namespace BravoNor.Game
{
    public class ValidLocationSignalDispatcher
    {
        [Inject] public LaneBecamePlayableAllyLocationSignal AllyLocationSignal { private get; set; }
        [Inject] public LaneBecamePlayableOpponentLocationSignal OpponentLocationSignal { private get; set; }
        [Inject] public EntityUtils EntityUtils { private get; set; }
        [Inject] public GameModel GameModel { private get; set; }

        public virtual void SendBecamePlayableLocationSignal(int targetId, int laneId)
        {
            bool isAlly = EntityUtils.AreAllies(GameModel.LocalPlayerId, targetId);

            if (isAlly)
            {
                AllyLocationSignal.Dispatch(laneId);
            }
            else
            {
                OpponentLocationSignal.Dispatch(laneId);
            }
        }
    }
}
