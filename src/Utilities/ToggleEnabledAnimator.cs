/*
 * Also fires an Animator trigger whenever the toggle is applied.
 */
using LanroNix.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class ToggleEnabledAnimator : ToggleEnabled
    {
        public string EnabledAnimationTrigger, DisabledAnimationTrigger;

        protected override void ProcessToggle(FeatureToggle toggle)
        {
            if (toggle != null)
            {
                // The base subscribes ProcessToggle, which binds to this override, so value
                // changes fire triggers too.
                base.ProcessToggle(toggle);

                string animationTrigger = toggle.Enabled ? EnabledAnimationTrigger : DisabledAnimationTrigger;

                if (!string.IsNullOrEmpty(animationTrigger))
                {
                    // Requires an Animator on this GameObject; an empty trigger name skips
                    // animation.
                    GetComponent<Animator>().SetTrigger(animationTrigger);
                }
            }
        }
    }
}
