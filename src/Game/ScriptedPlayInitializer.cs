using System.Collections.Generic;

namespace BravoNor.Game
{
    /// <summary>
    /// Keeps the cards scripted to be played on a coming turn: by turn count, each card's guid and
    /// its place in the target location.
    /// </summary>
    public class ScriptedPlayInitializer
    {
        private readonly Dictionary<int, List<KeyValuePair<int, int>>> PlaysByTurn = new Dictionary<int, List<KeyValuePair<int, int>>>();

        public void AddScriptedPlayCardForNextTurn(int cardGuid, int orderInTargetLocation, int turnCount, bool inSurprisePhase)
        {
            List<KeyValuePair<int, int>> plays;
            if (!PlaysByTurn.TryGetValue(turnCount + 1, out plays))
            {
                plays = new List<KeyValuePair<int, int>>();
                PlaysByTurn[turnCount + 1] = plays;
            }
            plays.Add(new KeyValuePair<int, int>(cardGuid, orderInTargetLocation));
        }
    }
}
