/*
 * Keeps the gem counter in step with the local player's inventory and can animate a count-up.
 * Inventory changes snap the shown count to the inventory total unless a signal has switched
 * syncing off. The animate signal raises a target, and Update climbs toward it by one gem per
 * frame.
 */
using strange.extensions.mediation.impl;
using BravoNor.Inventory;
using BravoNor.Store;
using UnityEngine;

namespace BravoNor.Common
{
	public class GemCounterViewMediator : Mediator
	{
		[Inject]
		public GemCounterView View { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal  { private get; set; }

		[Inject]
		public KeepTopHudCountsInSyncWithInventorySignal KeepTopHudCountsInSyncWithInventorySignal { private get; set; }

		[Inject]
		public AnimateGemIncreaseSignal AnimateGemIncreaseSignal { private get; set; }
		
		private int CurrentAmount;
		private int TargetAmount;
		
		/// <summary>
		/// While false, inventory changes are ignored, so an animated increase can play without
		/// being overwritten.
		/// </summary>
		private bool SyncWithInventory = true;

		public override void OnRegister()
		{
			PlayerInventoryModifiedSignal.AddListener (UpdateViewToReflectPlayerInventory);
			KeepTopHudCountsInSyncWithInventorySignal.AddListener (HandleKeepGemCounterInSyncWithInventory);
			AnimateGemIncreaseSignal.AddListener (AnimateGemIncrease);

			UpdateViewToReflectPlayerInventory ();
		}

        private void HandleKeepGemCounterInSyncWithInventory(bool keepInSync) {
            SyncWithInventory = keepInSync;
        }

        public override void OnRemove()
		{
			PlayerInventoryModifiedSignal.RemoveListener (UpdateViewToReflectPlayerInventory);
			KeepTopHudCountsInSyncWithInventorySignal.RemoveListener(HandleKeepGemCounterInSyncWithInventory);
			AnimateGemIncreaseSignal.RemoveListener (AnimateGemIncrease);
		}

		public void UpdateViewToReflectPlayerInventory()
		{
			if (!SyncWithInventory)
			{
                return;   
			}

			BravoNor.Engine.Data.PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory ();
            
            TargetAmount = playerInventory.GetTotalGems ();

			// Snapping current to target also cancels any count-up still in progress.
			CurrentAmount = TargetAmount;
			View.SetGemCount (CurrentAmount);
		} 

		private void AnimateGemIncrease(int delta)
		{
			// Targets are relative to the shown count: from 10 with delta 5 the target is 15. A
			// negative delta leaves the display unchanged, since Update only counts upward.
			TargetAmount = CurrentAmount + delta;
		}

		private void Update()
		{
			if (TargetAmount > CurrentAmount)
			{
				CurrentAmount++;
				View.SetGemCount(CurrentAmount);
			}
		}
    }
}
