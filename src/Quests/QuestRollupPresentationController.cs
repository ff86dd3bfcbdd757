/*
 * Runs the quest rollup screen. AddQuestPresentation instantiates a panel for each presentation
 * and parks it at a holding point, keeping new quests apart from progressed or completed ones.
 * StartPresentation puts the existing quests into free view slots, sums the reward tiers of
 * completed ones and plays staggered enter animations. After a wait it runs each panel's progress
 * controller. Reward collections are counted, and when the count matches the total
 * OnAllRewardsCollectedSignal fires after a delay; with a total of zero it fires straight after
 * the animations. StartNewQuestRollins then swaps new quests into empty or completed slots and
 * enables Continue when that is done.
 */
namespace BravoNor.Quests;

using System;
using System.Collections.Generic;
using global::BravoNor.Common;
using global::BravoNor.Engine.Data;
using global::BravoNor.UI;
using global::BravoNor.Utilities;
using UnityEngine;

public class QuestRollupPresentationController
{
	private readonly QuestRollupScreenView View;

	private readonly GameObject QuestPanelPrefab;

	private readonly QuestPanelConfig QuestPanelConfig;

	private readonly IQuestRewardTweenUtil RewardTweenUtil;

	/// <summary>
	/// Holds every presentation that is not a new quest. Slot lookups search this list before
	/// NewQuestPresentations.
	/// </summary>
	private readonly List<QuestRollupQuestPresentationState> QuestPresentations = new List<QuestRollupQuestPresentationState>();

	private readonly List<QuestRollupQuestPresentationState> NewQuestPresentations = new List<QuestRollupQuestPresentationState>();

	/// <summary>
	/// The sum of reward tiers over completed quests that got a view slot in StartPresentation.
	/// Completion needs exactly this many OnRewardCollectedSignal dispatches.
	/// </summary>
	private int TotalCollectableRewards;

	private int CollectedRewards;

	public readonly global::strange.extensions.signal.impl.Signal<QuestRollupQuestPresentation> OnQuestShown = new global::strange.extensions.signal.impl.Signal<QuestRollupQuestPresentation>();

	public readonly global::strange.extensions.signal.impl.Signal<QuestRollupQuestPresentation> OnProgressAnimationStarted = new global::strange.extensions.signal.impl.Signal<QuestRollupQuestPresentation>();

	public readonly global::strange.extensions.signal.impl.Signal OnAllRewardsCollectedSignal = new global::strange.extensions.signal.impl.Signal();

	public QuestRollupPresentationController(QuestRollupScreenView screenView, GameObject questPanelPrefab, QuestPanelConfig questPanelConfig, IQuestRewardTweenUtil questRewardTweenUtil)
	{
		View = screenView;
		QuestPanelPrefab = questPanelPrefab;
		QuestPanelConfig = questPanelConfig;
		RewardTweenUtil = questRewardTweenUtil;
	}

	/// <summary>
	/// Only progressed and completed quests have a progression controller, so the null checks skip
	/// the others.
	/// </summary>
	public void Cleanup()
	{
		foreach (QuestRollupQuestPresentationState questPresentation in QuestPresentations)
		{
			if (questPresentation.ProgressionController != null)
			{
				questPresentation.ProgressionController.CleanUp();
			}
		}
		foreach (QuestRollupQuestPresentationState newQuestPresentation in NewQuestPresentations)
		{
			if (newQuestPresentation.ProgressionController != null)
			{
				newQuestPresentation.ProgressionController.CleanUp();
			}
		}
	}

	/// <summary>
	/// The panel is not populated here; that waits until it is shown. Every new state starts parked
	/// with ViewPanelIndex -1.
	/// </summary>
	public void AddQuestPresentation(QuestRollupQuestPresentation presentation)
	{
		GameObject obj = UnityEngine.Object.Instantiate(QuestPanelPrefab);
		QuestPanelView component = obj.GetComponent<QuestPanelView>();
		component.SetConfig(QuestPanelConfig);
		QuestRollupQuestPresentationState questRollupQuestPresentationState = new QuestRollupQuestPresentationState
		{
			Presentation = presentation,
			PanelView = component,
			ViewPanelIndex = -1,
			ProgressionController = BuildProgressionPresentationController(presentation, component)
		};
		if (presentation.Type == QuestRollupQuestPresentationType.NewQuest)
		{
			NewQuestPresentations.Add(questRollupQuestPresentationState);
		}
		else
		{
			QuestPresentations.Add(questRollupQuestPresentationState);
		}
		MovePresentationToHoldingPoint(questRollupQuestPresentationState);
	}

	/// <summary>
	/// Returns null for any type other than Progressed or Completed. Every caller checks for that
	/// null.
	/// </summary>
	private QuestPanelProgressAndRewardPresentationController BuildProgressionPresentationController(QuestRollupQuestPresentation presentation, QuestPanelView panelView)
	{
		if (presentation.Type == QuestRollupQuestPresentationType.Progressed || presentation.Type == QuestRollupQuestPresentationType.Completed)
		{
			NormalQuestPanelProgressAndRewardPresentationController presentationController = new NormalQuestPanelProgressAndRewardPresentationController(presentation, panelView, QuestPanelConfig, View.gameObject, RewardTweenUtil, panelView.ProgressTweenTime, panelView.ProgressTweenType, panelView.DelayBetweenMultipleRewards, panelView.CollectFadeTime, panelView.CollectTweenTime, panelView.CollectTweenType);
			// The Collect button is wired only once the controller reports it is shown. Both hooks
			// use AddOnce, so one press starts collection.
			presentationController.OnCollectButtonShownSignal.AddOnce(delegate
			{
				panelView.CollectButtonPressedSignal.AddOnce(presentationController.StartCollectingRewards);
			});
			return presentationController;
		}
		return null;
	}

	public void StartPresentation()
	{
		// Parking every panel first frees all slots, so GetFirstUnusedViewSlot hands them out from
		// slot 0 upward.
		DetachAllAttachedPanels();
		TotalCollectableRewards = 0;
		CollectedRewards = 0;
		List<QuestRollupPanelHolderView> list = new List<QuestRollupPanelHolderView>();
		for (int i = 0; i < QuestPresentations.Count; i++)
		{
			QuestRollupQuestPresentationState questRollupQuestPresentationState = QuestPresentations[i];
			PopulatePanelWithPresentation(questRollupQuestPresentationState.PanelView, questRollupQuestPresentationState.Presentation);
			int firstUnusedViewSlot = GetFirstUnusedViewSlot();
			// If there are more quests than slots, the extra ones are populated but stay parked,
			// and they are neither counted nor announced.
			if (firstUnusedViewSlot < 0)
			{
				continue;
			}
			MovePresentationToViewSlot(questRollupQuestPresentationState, firstUnusedViewSlot);
			list.Add(View.GetPanelHolder(firstUnusedViewSlot));
			if (QuestPresentations[i].Presentation.Type == QuestRollupQuestPresentationType.Completed)
			{
				// For example, two completed quests with 1 and 2 reward tiers make the total 3.
				TotalCollectableRewards += questRollupQuestPresentationState.Presentation.PanelData.RewardTiers.Count;
			}
			OnQuestShown.Dispatch(questRollupQuestPresentationState.Presentation);
		}
		// Each call adds a new sequencer component to the view's GameObject.
		QuestRollupEnterAnimationSequencer questRollupEnterAnimationSequencer = View.gameObject.AddComponent<QuestRollupEnterAnimationSequencer>();
		questRollupEnterAnimationSequencer.SetParameters(list, delegate(QuestRollupPanelHolderView panel)
		{
			panel.PanelAnimator.SetTrigger(View.PanelEnterAnim);
		}, View.TimeBetweenEnterAnims);
		questRollupEnterAnimationSequencer.StartSequence(delegate
		{
			// Once every enter animation has triggered, the code waits TimeAfterEnterAnims before
			// starting the per-panel progress animations.
			WaitThen(View.TimeAfterEnterAnims, StartPresentationAnimations);
		});
		// Continue stays disabled until the new-quest roll-ins finish and ShowContinueButton runs.
		View.SetContinueButtonEnabled(isEnabled: false);
	}

	/// <summary>
	/// Delays through the tween factory rather than a coroutine, so the controller does not have to
	/// be a MonoBehaviour.
	/// </summary>
	private void WaitThen(float waitTimeInSeconds, Action andThen)
	{
		TweenFactory.GetInstance().DelayedCall(waitTimeInSeconds, andThen);
	}

	private void StartPresentationAnimations()
	{
		QuestRollupPresentationAnimationSequencer questRollupPresentationAnimationSequencer = View.gameObject.AddComponent<QuestRollupPresentationAnimationSequencer>();
		questRollupPresentationAnimationSequencer.SetParameters(QuestPresentations, StartPresentationAnimationForPanel, View.TimeBetweenPanelAnims);
		questRollupPresentationAnimationSequencer.StartSequence(CheckForPostPresentationAnimationAutoContinue);
	}

	/// <summary>
	/// Panels without a controller do nothing. The controller's own completion callback is left
	/// empty, because completion is tracked through OnRewardCollectedSignal instead.
	/// </summary>
	private void StartPresentationAnimationForPanel(QuestRollupQuestPresentationState presentationState)
	{
		if (presentationState.ProgressionController != null)
		{
			presentationState.ProgressionController.OnProgressAnimationStarted.AddListener(OnProgressAnimationStarted.Dispatch);
			presentationState.ProgressionController.OnRewardCollectedSignal.AddListener(DecrementCollectionCountAndCheckForCompletion);
			presentationState.ProgressionController.StartPresentation(delegate
			{
			});
		}
	}

	/// <summary>
	/// Uses an equality test, so OnAllRewardsCollected fires on the single increment that reaches
	/// the total.
	/// </summary>
	private void DecrementCollectionCountAndCheckForCompletion()
	{
		CollectedRewards++;
		if (TotalCollectableRewards == CollectedRewards)
		{
			OnAllRewardsCollected();
		}
	}

	/// <summary>
	/// When no completed quest is on screen, nothing would ever increment CollectedRewards. This
	/// check is therefore the only way the completion signal can fire in that case.
	/// </summary>
	private void CheckForPostPresentationAnimationAutoContinue()
	{
		if (TotalCollectableRewards == 0)
		{
			OnAllRewardsCollected();
		}
	}

	private void OnAllRewardsCollected()
	{
		WaitThen(View.TimeAfterAllCollected, delegate
		{
			OnAllRewardsCollectedSignal.Dispatch();
		});
	}

	public void StartNewQuestRollins()
	{
		DoStartNewQuestRollIns();
	}

	/// <summary>
	/// The outer loop repeats the same slot scan once per new quest, and list.Contains stops
	/// duplicates. The result is the empty or completed slots in ascending order. For example, with
	/// three slots where slot 0 is completed, slot 1 progressed and slot 2 empty, it gives [0, 2].
	/// With no new quests the list stays empty.
	/// </summary>
	private void DoStartNewQuestRollIns()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < NewQuestPresentations.Count; i++)
		{
			for (int j = 0; j < View.GetSupportedPanelCount(); j++)
			{
				QuestRollupQuestPresentationState presentationInSlot = GetPresentationInSlot(j);
				if (!list.Contains(j) && (presentationInSlot == null || presentationInSlot.Presentation.Type == QuestRollupQuestPresentationType.Completed))
				{
					list.Add(j);
				}
			}
		}
		StartNewQuestRollInsInSlots(list);
	}

	private void StartNewQuestRollInsInSlots(List<int> slotsToFillWithNewQuests)
	{
		List<NewQuestRollin> list = new List<NewQuestRollin>();
		// Pairs slots with new quests up to the smaller of the two counts. Two free slots and
		// three new quests leave the third quest parked.
		for (int i = 0; i < slotsToFillWithNewQuests.Count && i < NewQuestPresentations.Count; i++)
		{
			QuestRollupQuestPresentationState questRollupQuestPresentationState = NewQuestPresentations[i];
			PopulatePanelWithPresentation(questRollupQuestPresentationState.PanelView, questRollupQuestPresentationState.Presentation);
			list.Add(new NewQuestRollin
			{
				NewQuestPresentation = questRollupQuestPresentationState,
				SlotIndex = slotsToFillWithNewQuests[i]
			});
		}
		QuestRollupNewQuestEnterAnimationSequencer questRollupNewQuestEnterAnimationSequencer = View.gameObject.AddComponent<QuestRollupNewQuestEnterAnimationSequencer>();
		questRollupNewQuestEnterAnimationSequencer.SetParameters(list, StartNewQuestRollinSequence, View.TimeBetweenPanelAnims);
		questRollupNewQuestEnterAnimationSequencer.StartSequence(OnNewQuestRollInAnimationsDone);
	}

	/// <summary>
	/// Only triggers the swap animation. The actual reparenting waits until the animator calls
	/// DoSwap on the holder, which raises OnSwapSignal.
	/// </summary>
	private void StartNewQuestRollinSequence(NewQuestRollin rollin)
	{
		QuestRollupPanelHolderView panelHolder = View.GetPanelHolder(rollin.SlotIndex);
		panelHolder.PanelAnimator.SetTrigger(View.PanelSwapAnim);
		panelHolder.OnSwapSignal.AddListener(delegate
		{
			DoPanelSwap(rollin);
		});
	}

	private void DoPanelSwap(NewQuestRollin rollin)
	{
		// The displaced panel is parked first so that its index becomes -1. Later slot lookups
		// then find only the new quest.
		QuestRollupQuestPresentationState presentationInSlot = GetPresentationInSlot(rollin.SlotIndex);
		if (presentationInSlot != null)
		{
			MovePresentationToHoldingPoint(presentationInSlot);
		}
		MovePresentationToViewSlot(rollin.NewQuestPresentation, rollin.SlotIndex);
		OnQuestShown.Dispatch(rollin.NewQuestPresentation.Presentation);
	}

	/// <summary>
	/// Slot ownership lives only in ViewPanelIndex. Existing quests are searched before new ones
	/// and the first match wins. Parked panels (-1) never match a valid slot.
	/// </summary>
	private QuestRollupQuestPresentationState GetPresentationInSlot(int slotIndex)
	{
		for (int i = 0; i < QuestPresentations.Count; i++)
		{
			if (QuestPresentations[i].ViewPanelIndex == slotIndex)
			{
				return QuestPresentations[i];
			}
		}
		for (int j = 0; j < NewQuestPresentations.Count; j++)
		{
			if (NewQuestPresentations[j].ViewPanelIndex == slotIndex)
			{
				return NewQuestPresentations[j];
			}
		}
		return null;
	}

	private void OnNewQuestRollInAnimationsDone()
	{
		ShowContinueButton();
	}

	/// <summary>
	/// Returns -1 when every slot supported by the view is occupied.
	/// </summary>
	private int GetFirstUnusedViewSlot()
	{
		for (int i = 0; i < View.GetSupportedPanelCount(); i++)
		{
			if (GetPresentationInSlot(i) == null)
			{
				return i;
			}
		}
		return -1;
	}

	private void DetachAllAttachedPanels()
	{
		for (int i = 0; i < QuestPresentations.Count; i++)
		{
			MovePresentationToHoldingPoint(QuestPresentations[i]);
		}
		for (int j = 0; j < NewQuestPresentations.Count; j++)
		{
			MovePresentationToHoldingPoint(NewQuestPresentations[j]);
		}
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the panel's local layout. Resetting the index
	/// is what frees its slot for lookups.
	/// </summary>
	private void MovePresentationToHoldingPoint(QuestRollupQuestPresentationState presentation)
	{
		presentation.PanelView.transform.SetParent(View.InactivePanelHoldingPoint.transform, worldPositionStays: false);
		presentation.ViewPanelIndex = -1;
	}

	/// <summary>
	/// Assumes the slot index is within the view's supported panel count.
	/// </summary>
	private void MovePresentationToViewSlot(QuestRollupQuestPresentationState presentation, int viewSlot)
	{
		presentation.PanelView.transform.SetParent(View.GetPanelHolder(viewSlot).AttachPoint.transform, worldPositionStays: false);
		presentation.ViewPanelIndex = viewSlot;
	}

	private void ShowContinueButton()
	{
		View.SetContinueButtonEnabled(isEnabled: true);
	}

	/// <summary>
	/// Panels in the rollup always have refreshing turned off.
	/// </summary>
	private void PopulatePanelWithPresentation(QuestPanelView panel, QuestRollupQuestPresentation presentation)
	{
		panel.PopulateData(presentation.PanelData);
		panel.SetRefreshable(canRefresh: false);
	}

	/// <summary>
	/// Pairs a new quest with the slot it will swap into. The list of these is built before the
	/// swap animations start.
	/// </summary>
	public class NewQuestRollin
	{
		public int SlotIndex;

		public QuestRollupQuestPresentationState NewQuestPresentation;
	}
}
