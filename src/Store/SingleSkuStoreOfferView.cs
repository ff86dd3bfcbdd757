/*
 * Fills a single-SKU store offer with its price and wires one of two buy buttons so that a tap
 * dispatches the offer's SKU id through BuyButtonClickedForSkuSignal. SetData lets the base view
 * apply the shared offer data first, then chooses between the regular and the special-offer
 * button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Store
{
    public class SingleSkuStoreOfferView : StoreOfferView
    {
        public Button BuyButton;

        public Button SpecialOfferBuyButton;

        public TextMeshProUGUI Price;

        public TextMeshProUGUI SpecialOfferPrice;
        
        public Purchasing.PurchaseableSilverPackCounterView SilverPackCounterView;
        
        public void SetData(SingleSkuStoreOfferData data)
        {
            base.SetData(data);

            Price.text = data.Price;
            
            // The special-offer button is used only when the data has special offer text and both
            // SpecialOfferBuyButton and the base view's SpecialOfferText are assigned. Otherwise
            // it falls back to the regular button, so a prefab without the special-offer pieces
            // still works.
            if (string.IsNullOrEmpty(data.SpecialOfferText) 
                || null == SpecialOfferBuyButton
                || null == SpecialOfferText)
            {
                Price.text = data.Price;
                BuyButton.gameObject.SetActive(true);
                BuyButton.onClick.AddListener(() =>
                {
                    BuyButtonClickedForSkuSignal.Dispatch(data.SkuId);
                });

                if (null != SpecialOfferBuyButton)
                {
                    SpecialOfferBuyButton.gameObject.SetActive(false);
                }
            }
            else
            {
                SpecialOfferPrice.text = data.Price;
                BuyButton.gameObject.SetActive(false);
                SpecialOfferBuyButton.gameObject.SetActive(true);
                SpecialOfferBuyButton.onClick.AddListener(() =>
                {
                    BuyButtonClickedForSkuSignal.Dispatch(data.SkuId);
                });
            }

            // The silver pack counter is shown only for SKUs whose currency is exactly "silver";
            // this method only ever activates it.
            if (data.SkuCurrency == "silver")
            {
                SilverPackCounterView.gameObject.SetActive(true);
            }
        }
    }
}
