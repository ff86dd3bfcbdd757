/*
 * Error box view. The mediator's caller sets the parameters and translated text, and the OK button
 * raises DismissedSignal, whose handler reads the stored Parameters back.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.Common
{
    public class GenericErrorMessageBoxView : View
    {
        public TextMeshProUGUI MessageText;
        public Button ErrorOkButton;

        public readonly Signal DismissedSignal = new Signal();

        public GenericErrorMessageBoxParameters Parameters { get; private set; }

        protected override void Start()
        {
            base.Start();
            // Wired in Start, so the click listener exists only once the view has started.
            ErrorOkButton.onClick.AddListener(DismissedSignal.Dispatch);
        }

        public void SetParameters(GenericErrorMessageBoxParameters parameters, string messageText)
        {
            Parameters = parameters;
            MessageText.text = messageText;
        }
    }
}
