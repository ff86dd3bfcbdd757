/*
 * Shows a one-button message box from its parameters and turns a click on the button into
 * ButtonTappedSignal, which the mediator handles by running the caller's action.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.Common
{
    /// <summary>
    /// A message with one button. The texts are shown as given.
    /// </summary>
    public class GenericMessageBoxView : View
    {
        public TextMeshProUGUI MessageText;
        public TextMeshProUGUI ButtonText;
        public Button MessageBoxButton;

        public readonly Signal ButtonTappedSignal = new Signal();

        public GenericMessageBoxParameters Parameters { get; private set; }

        protected override void Start()
        {
            base.Start();
            MessageBoxButton.onClick.AddListener(ButtonTappedSignal.Dispatch);
        }

        /// <summary>
        /// Keeps the parameters so the mediator can find the action later; the label texts are
        /// assigned once here, so changing the object afterwards does not update them.
        /// </summary>
        public void SetParameters(GenericMessageBoxParameters parameters)
        {
            Parameters = parameters;
            MessageText.text = parameters.MessageText;
            ButtonText.text = parameters.ButtonText;
        }
    }
}
