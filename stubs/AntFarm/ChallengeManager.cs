// Stand-in for AntFarm.ChallengeManager: the friend challenge in progress. The game may block a challenge or deny an opponent; the opponent's answer arrives through ChallengeAccepted.
namespace AntFarm
{
    public class ChallengeManager
    {
        [Inject] public SocialChallengeAllowClientOverrideSignal AllowClientOverrideSignal { get; set; }
        [Inject] public SocialChallengeAllowClientOpponentDenialSignal AllowClientOpponentDenialSignal { get; set; }
        [Inject] public SocialChallengeGetClientOpponentDenialReasonSignal GetClientOpponentDenialReasonSignal { get; set; }
        [Inject] public ChallengeReadyForPlaySignal ChallengeReadyForPlaySignal { get; set; }

        public ChallengeState CurrentChallenge { get; private set; }
        public string LastDenialReason { get; private set; }

        public bool SendChallenge(FriendRecord opponent, string playerMetadata)
        {
            bool blocked = false;
            AllowClientOverrideSignal.Dispatch(() => blocked = true);
            if (blocked)
            {
                return false;
            }
            bool denied = false;
            AllowClientOpponentDenialSignal.Dispatch(opponent, () => denied = true);
            if (denied)
            {
                GetClientOpponentDenialReasonSignal.Dispatch(opponent, reason => LastDenialReason = reason);
                return false;
            }
            LastDenialReason = null;
            CurrentChallenge = new ChallengeState { PersonaID = opponent.PersonaId, GameMetadataPlayer = playerMetadata, Status = ChallengeStatus.Sent };
            return true;
        }

        /// <summary>
        /// The opponent accepted the challenge sent: it is ready for play.
        /// </summary>
        public void ChallengeAccepted(string opponentMetadata)
        {
            if (CurrentChallenge == null)
            {
                return;
            }
            CurrentChallenge.GameMetadataOpponent = opponentMetadata;
            CurrentChallenge.Status = ChallengeStatus.ReadyForPlay;
            ChallengeReadyForPlaySignal.Dispatch(CurrentChallenge);
        }

        public void ClearChallenge()
        {
            CurrentChallenge = null;
        }
    }
}
