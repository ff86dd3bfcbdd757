/*
 * Sound event name builder whose EventName always returns string.Empty.
 */
namespace BravoNor.Common
{
	public class SetAvailableSunAnimationSoundEventNameBuilder : SoundEventNameBuilder
	{
		public SetAvailableSunAnimationSoundEventNameBuilder()
		{
		}

		public string EventName
		{
			get
			{
				return string.Empty;
			}
		}
	}
}
