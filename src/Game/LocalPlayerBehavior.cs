using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Game
{
    /// <summary>
    /// The local player's side: while the match waits for them, the board takes their plays and
    /// the fight button; each accepted action is replayed from the history.
    /// </summary>
    public class LocalPlayerBehavior : PlayerBehavior
    {
        public int PlayerEntityId = -1;

        [Inject]
        public GameEngine Engine { private get; set; }

        [Inject]
        public GameInputStateHolder InputState { private get; set; }

        [Inject]
        public LocalPlayerTurnSignal LocalPlayerTurnSignal { private get; set; }

        [Inject]
        public ProcessHistorySignal ProcessHistorySignal { private get; set; }

        public Effect PendingEffect { get; private set; }

        public void RespondToBlockingEffect(Effect blockingEffect)
        {
            if (blockingEffect is MainPhaseBlockingEffect && blockingEffect.TargetId == PlayerEntityId)
            {
                PendingEffect = blockingEffect;
                InputState.GameInputState = GameInputState.PlayingCards;
                LocalPlayerTurnSignal.Dispatch(true);
            }
        }

        public bool IsWaitingForInput()
        {
            return PendingEffect != null && Engine.Effects.Peek() == PendingEffect;
        }

        /// <summary>
        /// False when it is not the local player's move or the rules do not allow the play.
        /// </summary>
        public bool PlayCard(int cardEntityId, int laneIndex)
        {
            if (!IsWaitingForInput() || !Engine.PlayCard(PlayerEntityId, cardEntityId, laneIndex))
            {
                return false;
            }
            ProcessHistorySignal.Dispatch();
            return true;
        }

        public bool EndTurn()
        {
            if (!IsWaitingForInput() || !Engine.EndPhase(PlayerEntityId))
            {
                return false;
            }
            PendingEffect = null;
            InputState.GameInputState = GameInputState.WaitingForTurn;
            LocalPlayerTurnSignal.Dispatch(false);
            ProcessHistorySignal.Dispatch();
            return true;
        }
    }
}
