/*
 * Builds AudioEventParameters for an EffectAnimation by asking two injected builder factories for
 * an event name and for RTPC values. A missing name builder makes the whole result null, while a
 * missing parameter builder only leaves the RTPC dictionary empty.
 */
using BravoNor.Game;
using System.Collections.Generic;
using strange.extensions.pool.impl;
using UnityEngine;

namespace BravoNor.Common
{
    public class AudioEventParametersFactory
    {
        [Inject]
        public SoundEventNameBuilderFactory SoundEventNameBuilderFactory
        {
            private get;
            set;
        }

        [Inject]
        public SoundEventParametersBuilderFactory SoundEventParametersBuilderFactory
        {
            private get;
            set;
        }

        /// <summary>
        /// Returns null when no name builder exists for the animation or its EventName is null, so
        /// callers must check before playing.
        /// </summary>
        public virtual AudioEventParameters CreateAudioEventParameters(EffectAnimation animation)
        {
            string audioEventName = GetAudioEventName(animation);
            if (audioEventName == null)
            {
                // If there's no valid event name.
                return null;
            }

            // Parameters are fetched only after a name was found, so no parameter builder is
            // created for animations without a sound.
            Dictionary<AudioRTPCList, object> rtpcParameters = GetRtpcParameters(animation);

            AudioEventParameters audioParams = new AudioEventParameters(audioEventName, rtpcParameters);

            return audioParams;
        }

        private string GetAudioEventName(EffectAnimation animation)
        {
            SoundEventNameBuilder nameBuilder = this.SoundEventNameBuilderFactory.CreateBuilder(animation);
            if (nameBuilder == null)
            {
                return null;
            }

            return nameBuilder.EventName;
        }

        private Dictionary<AudioRTPCList, object> GetRtpcParameters(EffectAnimation animation)
        {
            SoundEventParametersBuilder parametersBuilder = SoundEventParametersBuilderFactory.CreateBuilder(animation);
            if (parametersBuilder != null && parametersBuilder.Parameters != null)
            {
                // The builder's dictionary is handed over directly; AudioEventParameters copies
                // its pairs, so the builder's map is not shared.
                return parametersBuilder.Parameters;
            }

            // A fresh empty dictionary means the event is posted with no RTPC values set.
            return new Dictionary<AudioRTPCList, object>();
        }
    }
}
