/*
 * Dispatches the turn count for metrics when started and completes in the same call. CanYield
 * returns true unconditionally, even before start.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class UpdateTurnCountEffectAnimation : EffectAnimation
    {
        [Inject] public RecordTurnCountForMetricsSignal RecordTurnCountForMetricsSignal { private get; set; }
        public int TurnCount { get; set; }
        private bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            RecordTurnCountForMetricsSignal.Dispatch(TurnCount);
            IsComplete = true;
        }
    }
}
