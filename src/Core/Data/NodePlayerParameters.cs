/*
 * Per-side battle settings for a campaign node: faction and super block table.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    public class NodePlayerParameters
    {
        public FactionType Faction;
        public SuperBlockTable SuperBlockTable;
    }
}
