/*
 * Plain data record carrying an id string and two friend counts.
 */
using BravoNor.CopernicusEvents;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusSocialUserEvent
    {
        public string FbId;
        public int FbFriends;
        public int InGameFriends;
    }
}
