/*
 * Turns a challenge tap into a challenge game. A non-empty persona id closes the screen and
 * dispatches a challenge state marked ReadyForPlay.
 */
using AntFarm;
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Starts a challenge game against the persona id entered.
    /// </summary>
    public class ManualChallengeMediator : Mediator
    {
        [Inject]
        public ManualChallengeView View { private get; set; }

        [Inject]
        public StartChallengeGameSignal StartChallengeGameSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void OnRegister()
        {
            View.ChallengeTappedSignal.AddListener(HandleChallengeTapped);
        }

        public override void OnRemove()
        {
            View.ChallengeTappedSignal.RemoveListener(HandleChallengeTapped);
        }

        private void HandleChallengeTapped(string personaId)
        {
            // A null or empty id does nothing and leaves the screen open. ManualChallengeView
            // sends an empty id when it has no input field.
            if (string.IsNullOrEmpty(personaId))
            {
                return;
            }
            ScreenLoader.PopScreen();
            StartChallengeGameSignal.Dispatch(new ChallengeState { PersonaID = personaId, Status = ChallengeStatus.ReadyForPlay });
        }
    }
}
