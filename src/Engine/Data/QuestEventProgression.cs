using System;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Progress counted for one event of a quest, by event name.
    /// </summary>
    [Serializable]
    public class QuestEventProgression
    {
        public string EventName;
        public int Progress;
    }
}
