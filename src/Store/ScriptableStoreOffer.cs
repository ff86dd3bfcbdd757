/*
 * Unity asset types that designers author as store offers and that convert into runtime Offer
 * objects. The base type holds the shared presentation and expiration fields. Its protected
 * ToOffer copies those fields into a given offer and translates text through the localization
 * mapper. Each subclass creates its own offer type, fills it through the base step, then adds its
 * SKU data. The first-eligible variant nests other assets and converts each of them through their
 * own ToOffer, so a whole tree is built in one call.
 */
using System;
using System.Collections.Generic;
using BravoNor.Utilities;
using UnityEngine;
namespace BravoNor.Store
{
    [CreateAssetMenu(fileName = "ChoiceOffer", menuName = "Store/Choice Offer", order = 2)]
    public class ScriptableChoiceOffer : ScriptableOffer
    {
        /// <summary>
        /// The same list instance is assigned to the converted offer, whereas SkuNames are
        /// translated into a new list.
        /// </summary>
        [SerializeField]
        public List<string> SkuIds;

        [SerializeField]
        public List<string> SkuNames;

        /// <summary>
        /// Use this to help debug the ScriptableOffer that has issues loading.
        /// </summary>
        /// <returns>A serialized version of the object for debugging purposes.</returns>
        public override string ToString()
        {
            // List fields print their type name here, not their items.
            return $"{base.ToString()}, SkuIds: {SkuIds}, SkuNames: {SkuNames}";
        }

        /// <summary>
        /// The public override creates the ChoiceOffer and calls this method, and base.ToOffer
        /// fills the shared fields before the SKU data is added.
        /// </summary>
        private void ToOffer(ChoiceOffer inOffer, DateTime userInstallDateTime, LocalizationMapper locMapper) {

            base.ToOffer(inOffer, userInstallDateTime, locMapper);
            inOffer.SkuIds = SkuIds;

            inOffer.SkuNames = new List<string>();
            // Names are translated in order, so SkuNames[i] lines up with SkuIds[i] only if both
            // lists are authored in the same order.
            for (int i = 0; i < SkuNames.Count; i++)
            {
                inOffer.SkuNames.Add(locMapper.TranslateString(SkuNames[i]));
            }
        }

        public override Offer ToOffer(DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            var choiceOffer = new ChoiceOffer();
            ToOffer(choiceOffer, userInstallDateTime, locMapper);
            return choiceOffer;
        }

    }

    [CreateAssetMenu(fileName = "FirstEligibleOffer", menuName = "Store/First Eligible Offer", order = 3)]
    public class ScriptableFirstEligibleOffer : ScriptableOffer
    {
        /// <summary>
        /// Nested offer assets, converted in list order.
        /// </summary>
        [SerializeField]
        public List<ScriptableOffer> Offers;

        /// <summary>
        /// Use this to help debug the ScriptableOffer that has issues loading.
        /// </summary>
        /// <returns>A serialized version of the object for debugging purposes.</returns>
        public override string ToString()
        {
            return $"{base.ToString()}, Offers: {Offers}";
        }

        private void ToOffer(FirstEligibleOffer inOffer, DateTime userInstallDateTime,
            LocalizationMapper locMapper)
        {
            base.ToOffer(inOffer, userInstallDateTime, locMapper);
            var innerOffers = new List<Offer>();
            for(int i = 0; i < Offers.Count; i++)
            {
                // Each nested asset's virtual ToOffer runs, so each child produces its own subtype
                // and may nest further offers of its own.
                innerOffers.Add(Offers[i].ToOffer(userInstallDateTime, locMapper));
            }
            inOffer.Offers = innerOffers;
        }

        public override Offer ToOffer(DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            var firstEligibleOffer = new FirstEligibleOffer();
            ToOffer(firstEligibleOffer, userInstallDateTime, locMapper);
            return firstEligibleOffer;
        }
    }

    public class ScriptableOffer : ScriptableObject
    {
        /// <summary>
        /// Selects how Expiration is read. FromUserInstall treats it as a duration since DateTime's
        /// zero value, FixedTime treats it as an absolute time, and any other value means no
        /// expiry.
        /// </summary>
        [SerializeField]
        public OfferExpirationType ExpirationType;

        [SerializeField]
        public DateTime Expiration;

        [SerializeField]
        public string Heading;

        [SerializeField]
        public bool UseHeadingColor;

        /// <summary>
        /// Each color reaches the offer only when its Use flag is set; otherwise the offer gets
        /// null.
        /// </summary>
        [SerializeField]
        public Color HeadingColor;

        [SerializeField]
        public bool UseBackgroundColor;

        [SerializeField]
        public Color BackgroundColor;

        [SerializeField]
        public string Image;

        /// <summary>
        /// Each adornment's text is translated, and its type is copied unchanged.
        /// </summary>
        [SerializeField]
        public List<ImageAdornment> ImageAdornments;

        [SerializeField]
        public string SpecialOfferText;

        [SerializeField]
        public string Description;

        [SerializeField]
        public bool IsTutorial;

        [SerializeField]
        public Promo Promo;

        [SerializeField]
        public string HeroRequired;

        /// <summary>
        /// Use this to help debug the ScriptableOffer that has issues loading.
        /// </summary>
        /// <returns>A serialized version of the object for debugging purposes.</returns>
        public override string ToString()
        {
            return $"Heading: {Heading}, HeadingColor: {HeadingColor}, BackgroundColor: {BackgroundColor}, Image: {Image}, ImageAdornments: {ImageAdornments}, Expiration: {Expiration}, " +
                $"SpecialOfferText: {SpecialOfferText}, Description: {Description}, IsTutorial: {IsTutorial}, Promo: {Promo}, HeroRequired: {HeroRequired}";
        }

        // converts relative duration to a fixed date
        private DateTime? ToExpirationTime(DateTime userInstallDateTime)
        {
            if (ExpirationType == OfferExpirationType.FromUserInstall)
            {
                // Subtracting new DateTime() turns the stored value into a span. For example, a
                // value three days after DateTime's zero value gives three days, which is added to
                // the install time.
                TimeSpan duration = Expiration - new DateTime();
                return userInstallDateTime + duration;
            }

            if (ExpirationType == OfferExpirationType.FixedTime)
            {
                return Expiration;
            }

            return null;
        }

        private Promo GetPromo(LocalizationMapper locMapper)
        {
            // A promo is produced only when the asset's Promo has an id.
            if (string.IsNullOrEmpty(Promo.Id))
            {
                return null;
            }

            // Id becomes the translated text while LocalNoteId keeps the untranslated id; Duration
            // and LocalNoteLocKey are copied as is.
            return new Promo()
            {

                Id = locMapper.TranslateString(Promo.Id),
                Duration = Promo.Duration,
                LocalNoteId = Promo.Id,
                LocalNoteLocKey = Promo.LocalNoteLocKey
            };
        }

        protected void ToOffer(Offer inOffer, DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            // Empty headings, special offer text and descriptions become null and are not
            // translated.
            inOffer.Heading = string.IsNullOrEmpty(Heading) ? null : locMapper.TranslateString(Heading);
            inOffer.HeadingColor = UseHeadingColor ? HeadingColor : (Color?) null;
            inOffer.BackgroundColor = UseBackgroundColor ? BackgroundColor : (Color?) null;
            inOffer.Image = Image;
            // A new list is built on each call, so the offer does not share the asset's adornment
            // list.
            inOffer.ImageAdornments = new List<ImageAdornment>();
            for (int i = 0; i < ImageAdornments.Count; i++)
            {
                ImageAdornment imageAdornment = new ImageAdornment()
                {
                    Type = ImageAdornments[i].Type,
                    Text = locMapper.TranslateString(ImageAdornments[i].Text)
                };
                inOffer.ImageAdornments.Add(imageAdornment);
            }
            inOffer.Expiration = ToExpirationTime(userInstallDateTime);
            inOffer.SpecialOfferText = string.IsNullOrEmpty(SpecialOfferText) ? null : locMapper.TranslateString(SpecialOfferText);
            inOffer.Description = string.IsNullOrEmpty(Description) ? null : locMapper.TranslateString(Description);
            inOffer.IsTutorial = IsTutorial;
            inOffer.Promo = GetPromo(locMapper);
            inOffer.HeroRequired = HeroRequired;
        }

        /// <summary>
        /// Subclasses override this to create their own offer type, so callers holding a base
        /// reference still get the right subtype.
        /// </summary>
        public virtual Offer ToOffer(DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            var offer = new Offer();
            ToOffer(offer, userInstallDateTime, locMapper);
            return offer;
        }
    }

    [CreateAssetMenu(fileName = "SkuOffer", menuName = "Store/SKU Offer", order = 1)]
    public class ScriptableSkuOffer : ScriptableOffer
    {
        [SerializeField]
        public string SkuId;

        /// <summary>
        /// Use this to help debug the ScriptableOffer that has issues loading.
        /// </summary>
        /// <returns>A serialized version of the object for debugging purposes.</returns>
        public override string ToString()
        {
            return $"{base.ToString()}, SkuId: {SkuId}";
        }

        private void ToOffer(SkuOffer inOffer, DateTime userInstallDateTime, LocalizationMapper locMapper) {

            base.ToOffer(inOffer, userInstallDateTime, locMapper);
            // The shared fields are filled first, then the SKU id is set.
            inOffer.SkuId = SkuId;
        }

        public override Offer ToOffer(DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            var skuOffer = new SkuOffer();
            ToOffer(skuOffer, userInstallDateTime, locMapper);
            return skuOffer;
        }

    }
}
