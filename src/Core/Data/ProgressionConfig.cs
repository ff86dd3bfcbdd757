using System.Collections.Generic;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// A campaign progression: its battles in play order, the progression that follows it, and the
    /// map and title its screen shows.
    /// </summary>
    public class ProgressionConfig
    {
        public int Id;
        public List<string> NodeIds = new List<string>();
        public string NextProgression;
        public string MapPrefab;
        public string TitleLocKey;
    }
}
