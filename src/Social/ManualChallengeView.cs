/*
 * Dispatches the typed persona id to listeners when the challenge button handler runs.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
    /// <summary>
    /// A persona id field and a challenge button.
    /// </summary>
    public class ManualChallengeView : View
    {
        public InputField PersonaIdInput;

        public readonly Signal<string> ChallengeTappedSignal = new Signal<string>();

        public void OnChallengeTapped()
        {
            // With no input field assigned, an empty id is sent, which ManualChallengeMediator
            // ignores.
            ChallengeTappedSignal.Dispatch(PersonaIdInput != null ? PersonaIdInput.text : string.Empty);
        }
    }
}
