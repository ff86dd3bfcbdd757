namespace BravoNor.Game
{
    /// <summary>
    /// Names the sound event a GenericSoundSignal asks to be played.
    /// </summary>
    public class GenericSoundData
    {
        public GenericSoundData(string eventName)
        {
            EventName = eventName;
        }

        public string EventName { get; private set; }

        public static GenericSoundData GetInstance(string eventName)
        {
            return new GenericSoundData(eventName);
        }
    }
}
