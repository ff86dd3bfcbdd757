using System.Collections.Generic;
using BravoNor.Progression;
using strange.extensions.mediation.impl;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// Shows the battles of the map's progression: the won ones and the current one can be
    /// played. Picking one, or Play for the first battle not won yet, starts it.
    /// </summary>
    public class ProgressionMapViewMediator : Mediator
    {
        [Inject]
        public ProgressionMapView View { private get; set; }

        [Inject]
        public ProgressionNavigationModel Model { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public ShowWhatsAfterProgressionScreenSignal ShowWhatsAfterProgressionScreenSignal { private get; set; }

        private readonly List<ProgressionNode> PlayableNodes = new List<ProgressionNode>();

        public override void OnRegister()
        {
            ProgressionNode currentNode = Model.GetCurrentNode();
            foreach (ProgressionNode node in ProgressionUtility.GetProgressionNodesForProgressionName(Model.GetCurrentProgressionName()))
            {
                bool isWon = PvEProgressTracker.GetWins(node.ProgressionId, node.NodeIndex) > 0;
                bool isCurrent = node.ProgressionName == currentNode.ProgressionName && node.NodeIndex == currentNode.NodeIndex;
                if (isWon || isCurrent)
                {
                    PlayableNodes.Add(node);
                }
                View.ShowNode(node, isWon, isWon || isCurrent);
            }
            View.NodeSelectedSignal.AddListener(HandleNodeSelected);
        }

        public override void OnRemove()
        {
            View.NodeSelectedSignal.RemoveListener(HandleNodeSelected);
        }

        /// <summary>
        /// The first playable battle not won yet, or the last playable one when all are won; a map
        /// not reached yet has none.
        /// </summary>
        public void SelectFirstPlayableNode()
        {
            ProgressionNode node = PlayableNodes.Find(n => PvEProgressTracker.GetWins(n.ProgressionId, n.NodeIndex) == 0);
            if (node == null && PlayableNodes.Count > 0)
            {
                node = PlayableNodes[PlayableNodes.Count - 1];
            }
            if (node != null)
            {
                HandleNodeSelected(node);
            }
        }

        private void HandleNodeSelected(ProgressionNode node)
        {
            ShowWhatsAfterProgressionScreenSignal.Dispatch(node);
        }
    }
}
