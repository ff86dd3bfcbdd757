/*
 * Relays Unity animation events to C# events. Animation clips call the three public methods by
 * name, and each method raises its matching event with this component as the sender.
 */
using System;
using UnityEngine;

namespace BravoNor.Common
{
    public class AnimationEventListener : MonoBehaviour
    {
        /// <summary>
        /// Each event starts with an empty delegate, so Invoke needs no null check when nothing is
        /// subscribed.
        /// </summary>
        public event EventHandler AnimationComplete = delegate { };
        public event EventHandler AnimationStarted = delegate { };
        public event EventHandler<CustomAnimationEventEventArgs> AnimationTriggeredCustomEvent = delegate { };

        public void OnAnimationStarted(AnimationEvent animationEvent)
        {
            // Started and complete events pass null event args.
            AnimationStarted.Invoke(this, null);
        }

        public void OnAnimationComplete(AnimationEvent animationEvent)
        {
            AnimationComplete.Invoke(this, null);
        }

        public void OnCustomAnimationEvent(AnimationEvent animationEvent)
        {
            AnimationTriggeredCustomEvent.Invoke(this, new CustomAnimationEventEventArgs(animationEvent));
        }
    }
}
