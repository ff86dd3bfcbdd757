using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The player's saved quest progressions; BatchIdentifier names a batch sent to the server.
    /// </summary>
    [Serializable]
    public class QuestProgress
    {
        public List<QuestProgression> Progression = new List<QuestProgression>();
        public string BatchIdentifier;
    }
}
