// Stand-in for the rules engine's BravoNor.Engine.Record: one entry of the match history the client replays.
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine
{
    public abstract class Record
    {
        public abstract string ToDebugString(EntityStringFormatter formatter);
    }
}
