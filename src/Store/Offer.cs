/*
 * Plain data types that describe store offers: a base Offer holding display fields, two
 * serializable helper types it refers to, three subclasses that add SKU references or nested
 * offers, and an exception that carries only a message. Each ToString lists that type's fields for
 * logging, and each subclass puts the base text in front of its own fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    public class Offer
    {
        public string Heading;
        /// <summary>
        /// Nullable, so an unset colour can be told apart from a real one. An unset value prints as
        /// empty text in ToString.
        /// </summary>
        public Color? HeadingColor;
        public Color? BackgroundColor;
        public string Image;
        public IList<ImageAdornment> ImageAdornments;
        /// <summary>
        /// Null when the offer has no expiry.
        /// </summary>
        public DateTime? Expiration;
        public string SpecialOfferText;
        public string Description;
        public bool IsTutorial;
        public Promo Promo;
        public string HeroRequired;
        public string BadgeKey;

        public override string ToString()
        {
            // Null fields, including empty nullables, print as empty text. List fields print
            // through the list object's own ToString, not element by element.
            return string.Format("Heading: {0}, HeadingColor: {1}, BackgroundColor: {2}, Image: {3}, ImageAdornments: {4}, Expiration: {5}, SpecialOfferText: {6}, Description: {7}, IsTutorial: {8}, Promo: [{9}], HeroRequired: {10}, BadgeKey: {11}", Heading, HeadingColor, BackgroundColor, Image, ImageAdornments, Expiration, SpecialOfferText, Description, IsTutorial, Promo, HeroRequired, BadgeKey);
        }
    }

    [System.Serializable]
    public class ImageAdornment
    {
        public string Type;
        public string Text;

        public override string ToString()
        {
            return string.Format("Type: {0}, Text: {1}", Type, Text);
        }
    }

    [System.Serializable]
    public class Promo
    {
        public string Id;
        public EditorTimeSpan Duration;
        public string LocalNoteId;
        public string LocalNoteLocKey;

        public override string ToString()
        {
            return string.Format("Id: {0}, Duration: {1}, LocalNoteId: {2}, LocalNoteLocKey: {3}", Id, Duration, LocalNoteId, LocalNoteLocKey);
        }
    }

    public class SkuOffer : Offer
    {
        /// <summary>
        /// The single SKU this offer refers to, printed after the base fields.
        /// </summary>
        public string SkuId;

        public override string ToString()
        {
            return string.Format("{0}, SkuId: {1}", base.ToString(), SkuId);
        }
    }

    public class ChoiceOffer : Offer
    {
        /// <summary>
        /// Two parallel lists of SKU identifiers and names. Nothing here checks that they have the
        /// same length.
        /// </summary>
        public IList<string> SkuIds;
        public IList<string> SkuNames;

        public override string ToString()
        {
            return string.Format("{0}, SkuIds: {1}, SkuNames: {2}", base.ToString(), SkuIds, SkuNames);
        }
    }

    public class FirstEligibleOffer : Offer
    {
        /// <summary>
        /// The element type is the base Offer, so entries can be any subclass, including another
        /// FirstEligibleOffer.
        /// </summary>
        public IList<Offer> Offers;

        public override string ToString()
        {
            return string.Format("{0}, Offers: {1}", base.ToString(), Offers);
        }
    }

    public class TargetedOffersServiceException : System.Exception
    {
        /// <summary>
        /// Only the message constructor is provided.
        /// </summary>
        public TargetedOffersServiceException(string message) : base(message) {}
    }
}
