/*
 * Sound event name builder whose name is always a constant empty string.
 */
namespace BravoNor.Common {
    public class DeductSunAnimationSoundEventNameBuilder : SoundEventNameBuilder {
        public DeductSunAnimationSoundEventNameBuilder() {
        }

        public string EventName {
            get { return string.Empty; }
        }
    }
}
