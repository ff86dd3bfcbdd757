/*
 * Holds a panel's attach point and animator. DoSwap relays the swap moment to listeners through
 * OnSwapSignal.
 */
namespace BravoNor.Quests;

using global::strange.extensions.signal.impl;
using UnityEngine;

public class QuestRollupPanelHolderView : MonoBehaviour
{
	public GameObject AttachPoint;

	public Animator PanelAnimator;

	public Signal OnSwapSignal = new Signal();

	public void DoSwap()
	{
		OnSwapSignal.Dispatch();
	}
}
