/*
 * Shows or hides its GameObject to match the feature toggle named by Key. It applies the toggle at
 * Start, again each time toggles are loaded, and again whenever the toggle's value changes.
 */
using LanroNix.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class ToggleEnabled : View
    {
        [Inject]
        public FeatureTogglesInterface Toggles { private get; set; }

        [Inject]
        public FeatureTogglesLoadedSignal TogglesLoadedSignal { private get; set; }

        [SerializeField]
        string Key = null;

        protected virtual void ProcessToggle(FeatureToggle toggle)
        {
            if (toggle != null)
            {
                gameObject.SetActive(toggle.Enabled);

                // Unsubscribing first keeps exactly one handler attached, even though this runs
                // again on every load signal. A null toggle leaves the object as it is.
                toggle.OnValueChanged -= ProcessToggle;
                toggle.OnValueChanged += ProcessToggle;
            }
        }

        void OnTogglesLoaded()
        {
            FeatureToggle toggle = Toggles.Get(Key);
            ProcessToggle(toggle);
        }

        protected override void Start()
        {
            // Applies any toggle that is already loaded, then listens so a later load applies it
            // again.
            OnTogglesLoaded();

            TogglesLoadedSignal.AddListener(OnTogglesLoaded);
        }

        protected override void OnDestroy()
        {
            // Detaches both subscriptions so the destroyed component no longer receives callbacks.
            TogglesLoadedSignal.RemoveListener(OnTogglesLoaded);

            FeatureToggle toggle = Toggles.Get(Key);
            if (toggle != null)
            {
                toggle.OnValueChanged -= ProcessToggle;
            }
        }
    }
}
