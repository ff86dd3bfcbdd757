namespace BravoNor.Progression
{
    /// <summary>
    /// A node of a campaign progression: which progression, which node and where it stands in
    /// the progression. NullObject stands for no node.
    /// </summary>
    public class ProgressionNode
    {
        public static readonly ProgressionNode NullObject = new ProgressionNode(string.Empty, -1, string.Empty, -1, false);

        public string ProgressionName { get; private set; }
        public int ProgressionId { get; private set; }
        public string NodeId { get; private set; }
        public int NodeIndex { get; private set; }
        public bool IsLastInProgression { get; private set; }

        public ProgressionNode(string progressionName, int progressionId, string nodeId, int nodeIndex, bool isLastInProgression)
        {
            ProgressionName = progressionName;
            ProgressionId = progressionId;
            NodeId = nodeId;
            NodeIndex = nodeIndex;
            IsLastInProgression = isLastInProgression;
        }
    }
}
