using BravoNor.Core.Data;
using BravoNor.Core.Services;

namespace BravoNor.Game
{
    /// <summary>
    /// The config of the battle GameConfig points at.
    /// </summary>
    public class CurrentNodeConfigGrabber
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        public virtual NodeConfig GrabCurrentConfig()
        {
            return NodeDataService.GetNode(GameConfig.ProgressionNode.NodeId);
        }
    }
}
