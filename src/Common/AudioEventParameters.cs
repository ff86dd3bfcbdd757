/*
 * Holds a sound event name and RTPC values keyed by AudioRTPCList. The two-argument constructor
 * copies the pairs into its own dictionary, so later changes to the caller's dictionary don't
 * reach this object.
 */
using BravoNor.Game;
using System.Collections.Generic;

namespace BravoNor.Common
{
    public class AudioEventParameters
    {
        public AudioEventParameters(string eventName)
        {
            EventName = eventName;
            RtpcValues = new Dictionary<AudioRTPCList, object>();
        }

        public AudioEventParameters(string eventName, Dictionary<AudioRTPCList, object> rtpcValues) : this(eventName)
        {
            foreach (var pair in rtpcValues)
            {
                // Add can't hit a duplicate here, because the source dictionary's keys are already
                // unique; a null source throws in the foreach.
                RtpcValues.Add(pair.Key, pair.Value);
            }
        }

        public Dictionary<AudioRTPCList, object> RtpcValues
        {
            get;
            private set;
        }

        public string EventName
        {
            get;
            private set;
        }
    }
}
