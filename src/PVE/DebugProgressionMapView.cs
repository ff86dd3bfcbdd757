/*
 * Builds its node buttons in code when ShowNodes is called and turns clicks into signals for the
 * mediator.
 */
using System.Collections.Generic;
using BravoNor.Progression;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVE
{
	/// <summary>
	/// A button for each PvE node, labelled with its progression and node id, and a close button.
	/// </summary>
	public class DebugProgressionMapView : View
	{
		public Button CloseButton;

		public Signal<ProgressionNode> NodeSelectedSignal = new Signal<ProgressionNode>();
		public Signal CloseSignal = new Signal();

		protected override void Awake()
		{
			base.Awake();
			CloseButton.onClick.AddListener(CloseSignal.Dispatch);
		}

		public void ShowNodes(List<ProgressionNode> nodes)
		{
			foreach (ProgressionNode node in nodes)
			{
				// Captured by the click handler below, so each button dispatches its own node.
				ProgressionNode selectedNode = node;
				// The name, for example progression name, a slash, then node id, also serves as
				// the label text. RectTransform is given at creation so the object is laid out as
				// UI.
				var buttonObject = new GameObject(node.ProgressionName + "/" + node.NodeId, typeof(RectTransform));
				// Passing false keeps the new object's local layout values instead of preserving
				// its world position.
				buttonObject.transform.SetParent(transform, false);
				buttonObject.AddComponent<TextMeshProUGUI>().text = buttonObject.name;
				// ShowNodes appends without clearing, so a second call adds another full set of
				// buttons.
				buttonObject.AddComponent<Button>().onClick.AddListener(() => NodeSelectedSignal.Dispatch(selectedNode));
			}
		}
	}
}
