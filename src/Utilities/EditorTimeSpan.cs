using System;

namespace BravoNor.Utilities
{
    /// <summary>
    /// A TimeSpan the editor can serialize, kept as its ticks.
    /// </summary>
    [Serializable]
    public class EditorTimeSpan
    {
        public long Ticks;

        public static explicit operator EditorTimeSpan(TimeSpan timeSpan)
        {
            return new EditorTimeSpan { Ticks = timeSpan.Ticks };
        }

        public override string ToString()
        {
            return new TimeSpan(Ticks).ToString();
        }
    }
}
