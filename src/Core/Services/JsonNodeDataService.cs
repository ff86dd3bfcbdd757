using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// The campaign battles, one JSON NodeConfig asset per node id under DataAssets/Nodes.
    /// </summary>
    public class JsonNodeDataService : JsonDataService<NodeConfig>, NodeDataService
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/Nodes/";
        }

        public NodeConfig GetNode(string nodeId)
        {
            NodeConfig node = GetData(nodeId);
            node.NodeId = nodeId;
            return node;
        }
    }
}
