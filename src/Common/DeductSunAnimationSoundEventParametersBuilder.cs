/*
 * Builds the sound parameters for a sun deduction: a single entry whose key is the player or
 * opponent resource-remaining parameter, chosen by IsLocal, and whose value is the sun amount.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Common {
    public class DeductSunAnimationSoundEventParametersBuilder : SoundEventParametersBuilder {
        private readonly bool IsLocal;
        private readonly int SunAmount;

        public DeductSunAnimationSoundEventParametersBuilder(bool isLocal, int sunAmount) {
            IsLocal = isLocal;
            SunAmount = sunAmount;
        }

        public Dictionary<AudioRTPCList, object> Parameters {
            // A new dictionary is built on every read, so changes a caller makes do not carry
            // over.
            get {
                AudioRTPCList playerRTPC = IsLocal ? AudioRTPCList.PLAYERRESOURCEREMAININGRTPC : AudioRTPCList.OPPONENTRESOURCEREMAININGRTPC;
                Dictionary<AudioRTPCList,Object> eventParams = new Dictionary<AudioRTPCList, Object>();

                eventParams.Add(playerRTPC, SunAmount);
                return eventParams;
            }
        }
    }
}
