using BravoNor.Core.Data;

namespace BravoNor.Core.Services
{
    public interface NodeDataService
    {
        /// <summary>
        /// Throws MissingJsonException for an unknown node id.
        /// </summary>
        NodeConfig GetNode(string nodeId);
    }
}
