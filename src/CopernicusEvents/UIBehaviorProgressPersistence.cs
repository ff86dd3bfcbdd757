using System;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// The screen engagement being timed: entry source and type as their enum numbers, and the
    /// milliseconds counted up to the last loss of focus.
    /// </summary>
    [Serializable]
    public class UIBehaviorProgressPersistence
    {
        public int UIBehaviorEntrySource;
        public int UIBehaviorType;
        public int TimeSpentSoFarOnCurrentEvent;
    }
}
