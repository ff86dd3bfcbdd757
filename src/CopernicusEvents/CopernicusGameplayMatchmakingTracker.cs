using BravoNor.Matchmaking;
using UnityEngine;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Measures how long matchmaking took, from its start to the match being made, for the
    /// gameplay event of the match; a cancelled search is not measured.
    /// </summary>
    public class CopernicusGameplayMatchmakingTracker
    {
        [Inject]
        public CopernicusGameplayEvent CopernicusGameplayEvent { private get; set; }

        [Inject]
        public MatchmakingCompleteSignal MatchmakingCompleteSignal { private get; set; }

        private float StartTime;

        public void BeginTracking()
        {
            StartTime = Time.time;
            MatchmakingCompleteSignal.RemoveListener(HandleMatchMade);
            MatchmakingCompleteSignal.AddOnce(HandleMatchMade);
        }

        public void CancelTracking()
        {
            MatchmakingCompleteSignal.RemoveListener(HandleMatchMade);
        }

        private void HandleMatchMade()
        {
            CopernicusGameplayEvent.TimeToMatch = Time.time - StartTime;
        }
    }
}
