/*
 * Mediates the out-of-currency store: it shows only the gems tab, trims offers to those relevant
 * to the player's shortfall, and after a purchase dispatches HandlePurchaseOrPopGemStoreSignal
 * with the sku that was originally attempted.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using ValidationAndParsing;
using BravoNor;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Purchasing;
using BravoNor.Social;
using BravoNor.Store;

namespace BravoNor.Store
{
	public class OutOfCurrencyStoreViewMediator : StoreViewMediator
	{
		[Inject]
		public OutOfCurrencyStoreView View
		{
			private get;
			set;
		}

		[Inject]
		public OutOfCurrencyStoreOffersBuilder OffersBuilder
		{
			private get;
			set;
		}

		[Inject]
		public PurchasingPlatformProvider PurchasingPlatformProvider
		{
			private get;
			set;
		}

		protected override StoreView GetView()
		{
			return View;
		}

		public override void FinishOnRegister()
		{
		}

		protected override void HandlePurchaseRequestComplete()
		{
			Logger.LogDebug("MTX", "[" + GetType() + "] HandlePurchaseRequestComplete");
			base.HandlePurchaseRequestComplete();
			// Runs base handling first, then passes on the attempted sku's id for the current
			// purchasing platform and the stored callback.
			HandlePurchaseOrPopGemStoreSignal.Dispatch(View.AttemptedSku.GetSkuIdForPlatform(PurchasingPlatformProvider.GetPurchasingPlatform()), View.ActionFromSignal);
		}

		public override void FinishOnRemove()
		{
		}

		protected override void AddOffersToView(StoreOffers storeOffers)
		{
			PlayerInventory localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			// Example: a cost of 300 with 120 gems held gives 180 needed; a zero or negative value
			// lets every parsable pack qualify.
			int gemsNeeded = View.AttemptedSku.Cost - localPlayerInventory.GetTotalGems();
			AddOffersToView("gems", OffersBuilder.GetTrimmedOffers(gemsNeeded, storeOffers));
		}

		protected override GameObject GameObjectForPlacement(string placement, StoreOffer storeOffer)
		{
			string text = placement;
			// Only the gems placement is built; each offer there must be SingleSkuStoreOfferData
			// or the cast throws.
			if (text == null || !(text == "gems"))
			{
				throw new Exception("Unsupported placement: " + placement);
			}
			return BuildGemsStoreOffer((SingleSkuStoreOfferData)storeOffer);
		}

		/// <summary>
		/// No silver-currency offers exist in this store, so there is nothing to focus.
		/// </summary>
		protected override void FocusOnFirstSilverCurrencySku()
		{
		}

		protected override void AddOfferGameObjectToView(string placement, StoreOffer storeOffer, GameObject offerView)
		{
			View.AddOfferToGems(offerView);
		}

		protected override void ShowStore()
		{
			View.ShowGemsTab();
		}

		public override void HandlePlayerInventoryUpdated()
		{
			Logger.LogDebug("MTX", "[OutOfCurrencyViewMediator] HandlePlayerInventoryUpdated");
			// Asks for store content again after an inventory change, since gemsNeeded depends on
			// the gems held.
			RequestStoreContentSignal.Dispatch();
		}
	}
}
