/*
 * Unity view for the out-of-currency store, showing offers in a single gems tab whose content
 * transform holds the offer objects.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using BravoNor;
using BravoNor.Common;
using BravoNor.Purchasing;
using BravoNor.Social;
using BravoNor.Store;
using BravoNor.Draper;

namespace BravoNor.Store
{
	public class OutOfCurrencyStoreView : StoreView
	{
		public UIBehaviour GemsTab;

		public Transform GemsContent;

		public ValidationAndParsing.Sku AttemptedSku;

		public Action ActionFromSignal;

		public void ShowGemsTab()
		{
			GemsTab.gameObject.SetActive(true);
		}

		public void AddOfferToGems(GameObject offerView)
		{
			// false keeps the offer's local position, rotation and scale instead of preserving its
			// world placement.
			offerView.transform.SetParent(GemsContent, false);
		}

		public override void ClearExistingOffers()
		{
			foreach (Transform item in GemsContent.transform)
			{
				// Destroy takes effect at the end of the frame, so children remain until then.
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}

		public override void SetScrollingEnabled(bool isEnabled)
		{
			// Requires a ScrollRect on the GemsTab object.
			GemsTab.GetComponent<ScrollRect>().vertical = isEnabled;
		}
	}
}
