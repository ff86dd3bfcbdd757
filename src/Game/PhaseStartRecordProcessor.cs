/*
 * Maps the engine phase in a phase-start record to the board's Turn value. It queues an animation
 * carrying that state, then a change that sets the game view's phase.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Shows the phase that starts.
    /// </summary>
    public class PhaseStartRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            // The record stores the phase as an int, which is cast back to TurnPhase before
            // mapping.
            Turn phase = ToTurn((TurnPhase)record.GetInt(RecordKey.Phase));
            var turnState = AnimationFactory.CreateEffectAnimation<UpdateTurnStateAnimation>();
            turnState.NewTurnState = phase;
            AnimationQueue.AddAnimation(turnState);
            QueueChange(() => BoardViews.GameView.SetPhase(phase));
        }

        public static Turn ToTurn(TurnPhase phase)
        {
            switch (phase)
            {
                case TurnPhase.ZombieMain:
                    return Turn.ZombieMainPhase;
                case TurnPhase.PlantMain:
                    return Turn.PlantMainPhase;
                case TurnPhase.Combat:
                    return Turn.CombatPhase;
                case TurnPhase.GameOver:
                    return Turn.GameDonePhase;
                // Every TurnPhase not named above, whatever its value, shows as the starting
                // phase.
                default:
                    return Turn.StartingPhase;
            }
        }
    }
}
