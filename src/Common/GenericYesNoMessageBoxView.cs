/*
 * Shows a yes/no box with already translated texts and turns each button click into its own
 * signal; the mediator then reads Parameters to find which caller action to run.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.Common
{
    public class GenericYesNoMessageBoxView : View
    {
        public TextMeshProUGUI MessageText;
        public TextMeshProUGUI YesButtonText;
        public TextMeshProUGUI NoButtonText;
        public Button YesButton;
        public Button NoButton;

        public readonly Signal YesTappedSignal = new Signal();
        public readonly Signal NoTappedSignal = new Signal();

        public GenericYesNoMessageBoxParameters Parameters { get; private set; }

        /// <summary>
        /// Each button dispatches a separate signal, so the mediator tells yes from no by which
        /// signal fires, not by looking at the button.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            YesButton.onClick.AddListener(YesTappedSignal.Dispatch);
            NoButton.onClick.AddListener(NoTappedSignal.Dispatch);
        }

        /// <summary>
        /// The texts are the translations of the parameters' localisation keys.
        /// </summary>
        public void SetParameters(GenericYesNoMessageBoxParameters parameters, string messageText, string yesText, string noText)
        {
            // Stored so the mediator can pick OnYesButtonTapped or OnNoButtonTapped; the labels
            // come from the separate text arguments, not from the parameters' keys.
            Parameters = parameters;
            MessageText.text = messageText;
            YesButtonText.text = yesText;
            NoButtonText.text = noText;
        }
    }
}
