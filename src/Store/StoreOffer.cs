/*
 * Abstract base for every store offer. It carries the data a row needs to display (image, heading
 * and background colors, texts, banner, special and adornment texts) plus tutorial, promotion and
 * fulfillment fields. Subclasses supply the list of platform SKU ids and the silver-currency test.
 * StoreOffers groups these objects by placement, and StoreOfferView renders them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Store
{
    public abstract class StoreOffer {
        public string Type;

        public string ImageName;
        public string Heading;
        /// <summary>
        /// Nullable: StoreOfferView keeps the image's current color when either of these is null.
        /// </summary>
        public Color? HeadingColor;
        public Color? BackgroundColor;
        public string Name;
        public string Description;


        public bool ShowAngledBanner;
        public string AngledBannerText;
        /// <summary>
        /// When this is true and Expiration lies in the future,
        /// StoreOffers.GetSoonestExpirationWithBanner can pick this offer to set the next cache
        /// invalidation time.
        /// </summary>
        public bool AngledBannerIsExpiration;
        public DateTime? Expiration;
        public string SpecialOfferText;

        public string SmallAdornmentText;

        /// <summary>
        /// StoreTutorialModel takes the first offer it finds with this flag set as the tutorial
        /// offer.
        /// </summary>
        public bool IsTutorial;
        /// <summary>
        /// Offers with a null Promotion are skipped by
        /// StoreOffers.GetOffersInPromotionExpirationOrder.
        /// </summary>
        public Promotion Promotion;
        public string HeroRequired;
        public string BadgeKey;

        public string FulfillmentType;

        public abstract List<String> GetAllPlatformSkuIdsInOffer();
        public abstract bool ContainsSilverPurchaseSku();

        public override string ToString()
        {
            return string.Format("Type: {0}, ImageName: {1}, Heading: {2}, HeadingColor: {3}, BackgroundColor: {4}, Name: {5}, Description: {6}, ShowAngledBanner: {7}, AngledBannerText: {8}, AngledBannerIsExpiration: {9}, Expiration: {10}," +
                                 " SpecialOfferText: {11}, SmallAdornmentText: {12}, IsTutorial: {13}, Promotion: {14}, HeroRequired: {15}, BadgeKey: {16}, FulfillmentType: {17}",
                Type, ImageName, Heading, HeadingColor, BackgroundColor, Name, Description, ShowAngledBanner, AngledBannerText, AngledBannerIsExpiration, Expiration,
                SpecialOfferText, SmallAdornmentText, IsTutorial, Promotion, HeroRequired, BadgeKey, FulfillmentType);
        }
    }
}
