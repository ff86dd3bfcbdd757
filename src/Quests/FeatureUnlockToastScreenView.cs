/*
 * Toast view holding the message, image and title UI references. OnContinueButtonClicked raises a
 * parameterless signal that the mediator listens to.
 */
using strange.extensions.mediation.impl;
using BravoNor.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace BravoNor.Quests
{
    public class FeatureUnlockToastScreenView : View
    {
        public TextMeshProUGUI MessageText;
        public Image ToastImage;
        public TextMeshProUGUI TitleText;

        /// <summary>
        /// The field is readonly, so listeners added by the mediator stay attached to the same
        /// signal instance.
        /// </summary>
        public readonly global::strange.extensions.signal.impl.Signal OnContinueButtonClickedSignal = new global::strange.extensions.signal.impl.Signal();

        public void OnContinueButtonClicked()
        {
            OnContinueButtonClickedSignal.Dispatch();
        }
    }
}
