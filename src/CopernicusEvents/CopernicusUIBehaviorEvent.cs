/*
 * Data record for one UI behavior metric, with a constant schema version number.
 */
using BravoNor.CopernicusEvents;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusUIBehaviorEvent
    {
        public const int UIBEHAVIOR_VERSION = 1;
        public UIBehaviorEntrySource EntrySource;
        public UIBehaviorType Type;
        public int TimeEngaged;
        public string Subtype;
    }
}
