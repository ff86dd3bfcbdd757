/*
 * Displays a two-sku pack offer and dispatches BuyButtonClickedForSkuSignal with the sku id of
 * whichever buy button is clicked.
 */
using UnityEngine;
using UnityEngine.Events;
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
	public class PackStoreComboOfferView : StoreOfferView
	{
		public Button Sku1BuyButton;
		public Button Sku2BuyButton;
		public Button Sku2SpecialOfferBuyButton;
		public TextMeshProUGUI Sku1Name;
		public TextMeshProUGUI Sku2Name;
		public TextMeshProUGUI Sku1Price;
		public TextMeshProUGUI Sku2Price;
		public TextMeshProUGUI Sku2SpecialOfferPrice;
		public PurchaseableSilverPackCounterView Sku1SilverPackCounterView;
		public PurchaseableSilverPackCounterView Sku2SilverPackCounterView;

		public void SetData(PackStoreComboOfferData data)
		{
			base.SetData(data);
			Sku1Price.text = data.Price;
			Sku1Name.text = data.Name;
			Sku2Name.text = data.Sku2Name;
			// Non-empty special-offer text switches sku 2 to the special-offer button and price
			// label; either way exactly one sku 2 button is active, and both dispatch Sku2Id.
			if (string.IsNullOrEmpty(data.SpecialOfferText))
			{
				Sku2Price.text = data.Sku2Price;
				Sku2BuyButton.gameObject.SetActive(true);
				Sku2BuyButton.onClick.AddListener(delegate
				{
					BuyButtonClickedForSkuSignal.Dispatch(data.Sku2Id);
				});
				Sku2SpecialOfferBuyButton.gameObject.SetActive(false);
			}
			else
			{
				Sku2SpecialOfferPrice.text = data.Sku2Price;
				Sku2BuyButton.gameObject.SetActive(false);
				Sku2SpecialOfferBuyButton.onClick.AddListener(delegate
				{
					BuyButtonClickedForSkuSignal.Dispatch(data.Sku2Id);
				});
				Sku2SpecialOfferBuyButton.gameObject.SetActive(true);
			}
			Sku1BuyButton.onClick.AddListener(delegate
			{
				BuyButtonClickedForSkuSignal.Dispatch(data.SkuId);
			});
			// Silver-pack counters are only switched on here, for skus whose currency is "silver".
			if (data.SkuCurrency == "silver")
			{
				Sku1SilverPackCounterView.gameObject.SetActive(true);
			}
			if (data.Sku2Currency == "silver")
			{
				Sku2SilverPackCounterView.gameObject.SetActive(true);
			}
		}
	}
}
