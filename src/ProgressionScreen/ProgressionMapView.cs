using BravoNor.Progression;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// A campaign map: a button for each of its battles, named after the node, that can be picked
    /// once the battle is playable.
    /// </summary>
    public class ProgressionMapView : View
    {
        public readonly Signal<ProgressionNode> NodeSelectedSignal = new Signal<ProgressionNode>();

        public void ShowNode(ProgressionNode node, bool isWon, bool isPlayable)
        {
            var nodeObject = new GameObject(node.NodeId, typeof(RectTransform));
            nodeObject.transform.SetParent(transform, false);
            nodeObject.AddComponent<TextMeshProUGUI>().text = isWon ? node.NodeId + " *" : node.NodeId;
            var button = nodeObject.AddComponent<Button>();
            button.interactable = isPlayable;
            button.onClick.AddListener(() => NodeSelectedSignal.Dispatch(node));
        }
    }
}
