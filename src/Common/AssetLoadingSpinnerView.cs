/*
 * Shows or hides a loading spinner by firing the Animator triggers named in the inspector;
 * RequireComponent puts the Animator on the same GameObject, where GetComponent finds it.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
    [RequireComponent(typeof(Animator))]
    public class AssetLoadingSpinnerView : View
    {
        /// <summary>
        /// Each trigger string must match a trigger parameter in the Animator controller.
        /// </summary>
        public string ShowAnimTrigger;
        public string HideAnimTrigger;

        public void Show()
        {
            GetComponent<Animator>().SetTrigger(ShowAnimTrigger);
        }

        public void Hide()
        {
            GetComponent<Animator>().SetTrigger(HideAnimTrigger);
        }
    }
}
