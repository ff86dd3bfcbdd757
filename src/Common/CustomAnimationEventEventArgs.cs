/*
 * EventArgs wrapper that carries a Unity AnimationEvent. Only the constructor sets the property,
 * so handlers can only read it.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.Assertions;

namespace BravoNor.Common
{
    public class CustomAnimationEventEventArgs : EventArgs
    {
        public CustomAnimationEventEventArgs(AnimationEvent animationEvent)
        {
            AnimationEvent = animationEvent;
        }

        public AnimationEvent AnimationEvent { get; private set; }
    }
}
