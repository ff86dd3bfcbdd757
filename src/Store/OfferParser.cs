/*
 * Turns offer definitions, already decoded from JSON into dictionaries and lists, into Offer
 * objects. ParseOffersForGroup walks a list and hands each entry to ParseOffer. ParseOffer either
 * loads a ScriptableOffer resource named by fromAsset, which needs the DraperOfferFromUnityAsset
 * toggle on, or switches on the type field to the sku, choice or firstEligible parser. The
 * firstEligible parser calls back into ParseOffersForGroup for its nested list. The sku and choice
 * parsers share PopulateCommonOfferProperties for text, colors, expiration, promo and adornments.
 * Localized text goes through LocalizationMapper, and malformed input throws
 * TargetedOffersServiceException or a cast, format or lookup exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;
using UnityEngine;
using Debug = UnityEngine.Debug;
using BravoNor;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Store
{
	public class OfferParser
	{
		/// <summary>
		/// Several keys below share the value "type"; each is read from a different dictionary
		/// level: the offer, an image adornment, or the expiration object.
		/// </summary>
		private const string KEY_FOR_OFFER_TYPE = "type";
		/// <summary>
		/// Public, unlike the other keys; an offer holding a non-empty string here is loaded from a
		/// resource instead of parsed from its fields.
		/// </summary>
		public const string KEY_FOR_FROM_ASSET = "fromAsset";
		private const string OFFER_TYPE_SKU = "sku";
		private const string OFFER_TYPE_CHOICE = "choice";
		private const string OFFER_TYPE_FIRST_ELIGIBLE = "firstEligible";
		private const string KEY_FOR_SKU_ID = "skuId";
		private const string KEY_FOR_CHOICE_SKUS = "skus";
		private const string KEY_FOR_CHOICE_SKU_NAME_KEYS = "skuNameKeys";
		private const string KEY_FOR_FIRST_ELIGIBLE_OFFERS = "offers";
		private const string KEY_FOR_HEADING_TEXT_KEY = "headingTextKey";
		private const string KEY_FOR_DESCRIPTION_TEXT_KEY = "descriptionKey";
		private const string KEY_FOR_SPECIAL_OFFER_TEXT_KEY = "specialOfferTextKey";
		private const string KEY_FOR_IMAGE = "image";
		private const string KEY_FOR_IMAGE_ADORNMENTS = "imageAdornments";
		private const string KEY_FOR_IMAGE_ADORNMENT_TYPE = "type";
		private const string IMAGE_ADORNMENT_TYPE_SMALL_IMAGE = "smallImage";
		private const string IMAGE_ADORNMENT_TYPE_ANGLED_BANNER = "angledBanner";
		private const string KEY_FOR_IMAGE_ADORNMENT_TEXT_KEY = "textKey";
		/// <summary>
		/// Optional list of values substituted into the adornment's localized text by
		/// string.Format.
		/// </summary>
		private const string KEY_FOR_TEXT_PLACEHOLDER_VALUES = "textPlaceholderValues";
		/// <summary>
		/// Colors are four-number lists, read as red, green, blue, alpha.
		/// </summary>
		private const string KEY_FOR_HEADING_COLOR = "headingColor";
		private const string KEY_FOR_BACKGROUND_COLOR = "backgroundColor";
		private const string KEY_FOR_TUTORIAL_FLAG = "tutorial";
		private const string KEY_FOR_EXPIRATION = "expiration";
		private const string KEY_FOR_EXPIRATION_TYPE = "type";
		private const string KEY_FOR_EXPIRATION_OFFSET = "offset";
		/// <summary>
		/// Expiration types: userInstall adds an offset to the install time; iso-8601 holds an
		/// absolute timestamp under value.
		/// </summary>
		private const string EXPIRATION_TYPE_USER_INSTALL = "userInstall";
		private const string EXPIRATION_TYPE_ISO_8601 = "iso-8601";
		private const string KEY_FOR_ISO_8601_VALUE = "value";
		private const string KEY_FOR_PROMO = "promo";
		private const string KEY_FOR_PROMO_ID = "id";
		private const string KEY_FOR_PROMO_DURATION = "duration";
		private const string KEY_FOR_PROMO_LOCAL_NOTE_ID = "localNoteId";
		private const string KEY_FOR_PROMO_LOCAL_NOTE_LOC_KEY = "localNoteLocKey";
		private const string KEY_FOR_HERO_REQUIRED = "heroRequired";
		private const string KEY_FOR_BADGE_KEY = "badgeKey";

		/// <summary>
		/// Injected dependencies have public setters for the injector and private getters, so only
		/// this class reads them.
		/// </summary>
		[Inject]
		public ResourceLoader Loader
		{
			private get;
			set;
		}

		[Inject]
		public FeatureTogglesInterface Toggles
		{
			private get;
			set;
		}

		[Inject]
		public ChannelLogger Logger
		{
			private get;
			set;
		}

		[Inject]
		public LocalizationMapper LocalizationMapper
		{
			private get;
			set;
		}

		/// <summary>
		/// The result keeps input order. With DraperOfferFromUnityAsset off, ParseOffer returns
		/// null for asset-backed entries and those are dropped; with it on, every result is added.
		/// Each element must be a string-keyed dictionary or the cast throws InvalidCastException.
		/// </summary>
		public virtual IList<Offer> ParseOffersForGroup(IList<object> parsedOffers, DateTime userInstallDateTime)
		{
			List<Offer> list = new List<Offer>(parsedOffers.Count);
			using (IEnumerator<object> enumerator = parsedOffers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IDictionary<string, object> dictionary = (IDictionary<string, object>)enumerator.Current;
					Offer offer = ParseOffer(dictionary, userInstallDateTime);
					if (!Toggles.IsEnabled("DraperOfferFromUnityAsset") && offer == null)
					{
						continue;
					}
					list.Add(offer);
				}
			}
			return list;
		}

		/// <summary>
		/// fromAsset is checked first, so an entry with both fromAsset and type is treated as an
		/// asset reference and its type is ignored.
		/// </summary>
		public virtual Offer ParseOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			string result = OptionalStringProperty(KEY_FOR_FROM_ASSET, parsedOffer);
			if (string.IsNullOrEmpty(result))
			{
				// Read outside the try, so a missing type throws without the error log below.
				string text = RequiredStringProperty(KEY_FOR_OFFER_TYPE, parsedOffer);
				try
				{
					switch (text)
					{
					case OFFER_TYPE_SKU:
						return ParseSkuOffer(parsedOffer, userInstallDateTime);
					case OFFER_TYPE_CHOICE:
						return ParseChoiceOffer(parsedOffer, userInstallDateTime);
					case OFFER_TYPE_FIRST_ELIGIBLE:
						return ParseFirstEligibleOffer(parsedOffer, userInstallDateTime);
					default:
						throw new TargetedOffersServiceException("Unknown offer type: " + text);
					}
				}
				catch (Exception ex)
				{
					// Logs the whole offer as JSON before rethrowing, so the failing definition is
					// visible; the bare rethrow keeps the original exception and stack. A failure
					// in a nested firstEligible entry is logged once at each level it passes
					// through.
					Logger.LogError("OFFERS", "Could not parse: " + Json.Serialize(parsedOffer) + " exception: " + ex);
					throw;
				}
			}
			// With the toggle off, an asset-backed offer yields null rather than an error.
			if (!Toggles.IsEnabled("DraperOfferFromUnityAsset"))
			{
				return null;
			}
			Logger.LogVerbose("OFFERS", $"Loading offer from asset: {result}");
			ScriptableOffer scriptableOffer = Loader.LoadResource<ScriptableOffer>(result);
			if (scriptableOffer == null)
			{
				// A missing resource is an error, not a skipped offer.
				throw new TargetedOffersServiceException($"Unable to load scriptableOffer with id:{result}");
			}
			// Conversion of an asset-backed offer, including its use of the install time and
			// localization, is left to the asset.
			return scriptableOffer.ToOffer(userInstallDateTime, LocalizationMapper);
		}

		private Offer ParseSkuOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			SkuOffer skuOffer = new SkuOffer();
			skuOffer.SkuId = RequiredStringProperty(KEY_FOR_SKU_ID, parsedOffer);
			PopulateCommonOfferProperties(skuOffer, parsedOffer, userInstallDateTime);
			return skuOffer;
		}

		private Offer ParseChoiceOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			ChoiceOffer choiceOffer = new ChoiceOffer();
			// skus is required, while SkuNames stays null when skuNameKeys is absent.
			choiceOffer.SkuIds = ParseSkusForOffer(parsedOffer);
			choiceOffer.SkuNames = ParseSkuNamesForOffer(parsedOffer);
			PopulateCommonOfferProperties(choiceOffer, parsedOffer, userInstallDateTime);
			return choiceOffer;
		}

		private Offer ParseFirstEligibleOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			FirstEligibleOffer firstEligibleOffer = new FirstEligibleOffer();
			// Nested entries go back through ParseOffersForGroup, so each may be of any type,
			// including another firstEligible group. The wrapper itself gets no common properties
			// such as image, heading or expiration. A missing offers key throws
			// KeyNotFoundException from the indexer.
			firstEligibleOffer.Offers = ParseOffersForGroup((IList)parsedOffer[KEY_FOR_FIRST_ELIGIBLE_OFFERS] as IList<object>, userInstallDateTime);
			return firstEligibleOffer;
		}

		/// <summary>
		/// Expiration and promo are parsed before adornments because angled-banner text depends on
		/// whether either is present.
		/// </summary>
		private void PopulateCommonOfferProperties(Offer offer, IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			offer.Image = OptionalStringProperty(KEY_FOR_IMAGE, parsedOffer);
			offer.Heading = ParseOptionalLocalizedStringProperty(KEY_FOR_HEADING_TEXT_KEY, parsedOffer);
			offer.Description = ParseOptionalLocalizedStringProperty(KEY_FOR_DESCRIPTION_TEXT_KEY, parsedOffer);
			offer.SpecialOfferText = ParseOptionalLocalizedStringProperty(KEY_FOR_SPECIAL_OFFER_TEXT_KEY, parsedOffer);
			offer.Expiration = ParseExpiration(parsedOffer, userInstallDateTime);
			offer.Promo = ParsePromo(parsedOffer);
			// An offer may time out by expiration or by promo, never both.
			if (offer.Expiration.HasValue && offer.Promo != null)
			{
				throw new TargetedOffersServiceException("Offer has both an expiration and a promo");
			}
			offer.HeadingColor = ParseOptionalColor(KEY_FOR_HEADING_COLOR, parsedOffer);
			offer.BackgroundColor = ParseOptionalColor(KEY_FOR_BACKGROUND_COLOR, parsedOffer);
			offer.IsTutorial = ParseOptionalBool(KEY_FOR_TUTORIAL_FLAG, parsedOffer);
			object value;
			parsedOffer.TryGetValue(KEY_FOR_IMAGE_ADORNMENTS, out value);
			// A promo counts as an expiration here, so either one suppresses angled-banner text.
			bool offerHasExpiration = offer.Expiration.HasValue || offer.Promo != null;
			offer.ImageAdornments = ParseImageAdornments(value as IList, offerHasExpiration);
			offer.HeroRequired = OptionalStringProperty(KEY_FOR_HERO_REQUIRED, parsedOffer);
			offer.BadgeKey = OptionalStringProperty(KEY_FOR_BADGE_KEY, parsedOffer);
		}

		/// <summary>
		/// Returns null when the property is absent or not a list. Example: [1, 0.5, 0, 1] becomes
		/// opaque orange; three or five elements throw. Convert.ToSingle accepts any numeric
		/// element type the decoder produced.
		/// </summary>
		private Color? ParseOptionalColor(string propertyName, IDictionary<string, object> parsedOffer)
		{
			object value;
			parsedOffer.TryGetValue(propertyName, out value);
			IList<object> list = value as IList<object>;
			if (list == null)
			{
				return null;
			}
			if (list.Count != 4)
			{
				throw new TargetedOffersServiceException("Wrong number of arguments for color in property: " + propertyName);
			}
			return new Color(Convert.ToSingle(list[0]), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
		}

		/// <summary>
		/// Empty and missing keys both give null, so an empty key is never sent for translation.
		/// </summary>
		private string ParseOptionalLocalizedStringProperty(string propertyName, IDictionary<string, object> parsedOffer)
		{
			string text = OptionalStringProperty(propertyName, parsedOffer);
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			return LocalizationMapper.TranslateString(text);
		}

		/// <summary>
		/// Required: a missing skus key throws KeyNotFoundException, and each element must be a
		/// string or the cast throws.
		/// </summary>
		private IList<string> ParseSkusForOffer(IDictionary<string, object> parsedOffer)
		{
			IList parsedSkus = (IList)parsedOffer[KEY_FOR_CHOICE_SKUS];
			List<string> skus = new List<string>(parsedSkus.Count);
			foreach (object item in parsedSkus)
			{
				skus.Add((string)item);
			}
			return skus;
		}

		/// <summary>
		/// Optional: returns null when skuNameKeys is absent or not a list; otherwise each key is
		/// translated in order, so names line up by index with the keys given.
		/// </summary>
		private IList<string> ParseSkuNamesForOffer(IDictionary<string, object> parsedOffer)
		{
			object value;
			parsedOffer.TryGetValue(KEY_FOR_CHOICE_SKU_NAME_KEYS, out value);
			IList nameKeys = value as IList;
			if (nameKeys == null)
			{
				return null;
			}
			List<string> skuNames = new List<string>(nameKeys.Count);
			foreach (object item in nameKeys)
			{
				skuNames.Add(LocalizationMapper.TranslateString((string)item));
			}
			return skuNames;
		}

		/// <summary>
		/// Absent adornments give an empty list, not null, so callers can iterate without a check.
		/// </summary>
		private IList<ImageAdornment> ParseImageAdornments(IList parsedImageAdornments, bool offerHasExpiration)
		{
			if (parsedImageAdornments == null)
			{
				return new List<ImageAdornment>(0);
			}
			List<ImageAdornment> list = new List<ImageAdornment>(parsedImageAdornments.Count);
			foreach (object parsedImageAdornment in parsedImageAdornments)
			{
				list.Add(ParseImageAdornment(parsedImageAdornment as IDictionary<string, object>, offerHasExpiration));
			}
			return list;
		}

		/// <summary>
		/// Only smallImage and angledBanner are accepted; any other type throws and fails the whole
		/// offer.
		/// </summary>
		private ImageAdornment ParseImageAdornment(IDictionary<string, object> parsedImageAdornment, bool offerHasExpiration)
		{
			string text = RequiredStringProperty(KEY_FOR_IMAGE_ADORNMENT_TYPE, parsedImageAdornment);
			switch (text)
			{
			case IMAGE_ADORNMENT_TYPE_SMALL_IMAGE:
				return ParseSmallImageAdornment(parsedImageAdornment);
			case IMAGE_ADORNMENT_TYPE_ANGLED_BANNER:
				return ParseAngledBannerAdornment(parsedImageAdornment, offerHasExpiration);
			default:
				throw new TargetedOffersServiceException("Invalid adornment type : " + text);
			}
		}

		private ImageAdornment ParseSmallImageAdornment(IDictionary<string, object> parsedImageAdornment)
		{
			return new ImageAdornment
			{
				Type = IMAGE_ADORNMENT_TYPE_SMALL_IMAGE,
				Text = ParseImageAdornmentText(parsedImageAdornment)
			};
		}

		/// <summary>
		/// When the offer has an expiration or promo the banner keeps its type but gets null text.
		/// </summary>
		private ImageAdornment ParseAngledBannerAdornment(IDictionary<string, object> parsedImageAdornment, bool offerHasExpiration)
		{
			return new ImageAdornment
			{
				Type = IMAGE_ADORNMENT_TYPE_ANGLED_BANNER,
				Text = ((!offerHasExpiration) ? ParseImageAdornmentText(parsedImageAdornment) : null)
			};
		}

		/// <summary>
		/// Returns null without a textKey. Example: a key translating to "Save {0}%" with
		/// textPlaceholderValues [50] yields "Save 50%"; with no placeholder values the translated
		/// text is returned unformatted.
		/// </summary>
		private string ParseImageAdornmentText(IDictionary<string, object> parsedImageAdornment)
		{
			string textKey = OptionalStringProperty(KEY_FOR_IMAGE_ADORNMENT_TEXT_KEY, parsedImageAdornment);
			if (textKey == null)
			{
				return null;
			}
			string localizedText = LocalizationMapper.TranslateString(textKey);
			object value;
			parsedImageAdornment.TryGetValue(KEY_FOR_TEXT_PLACEHOLDER_VALUES, out value);
			return (value == null) ? localizedText : StringFromStringWithPlaceholders(localizedText, value as IList<object>);
		}

		private string StringFromStringWithPlaceholders(string localizedString, ICollection<object> placeholderValues)
		{
			object[] values = new object[placeholderValues.Count];
			placeholderValues.CopyTo(values, 0);
			// string.Format throws FormatException if the text refers to an index beyond the
			// supplied values.
			return string.Format(localizedString, values);
		}

		/// <summary>
		/// An absent expiration returns null, leaving Offer.Expiration without a value.
		/// </summary>
		private DateTime? ParseExpiration(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			object value;
			parsedOffer.TryGetValue(KEY_FOR_EXPIRATION, out value);
			if (value == null)
			{
				return null;
			}
			IDictionary<string, object> dictionary = (IDictionary<string, object>)value;
			string text = RequiredStringProperty(KEY_FOR_EXPIRATION_TYPE, dictionary);
			switch (text)
			{
			case EXPIRATION_TYPE_USER_INSTALL:
				return ExpirationForUserInstall(dictionary, userInstallDateTime);
			case EXPIRATION_TYPE_ISO_8601:
				return ExpirationFromIso8601(dictionary);
			default:
				throw new TargetedOffersServiceException("Unhandled expiration type: " + text);
			}
		}

		private Promo ParsePromo(IDictionary<string, object> parsedOffer)
		{
			object value;
			parsedOffer.TryGetValue(KEY_FOR_PROMO, out value);
			if (value == null)
			{
				return null;
			}
			IDictionary<string, object> dictionary = (IDictionary<string, object>)value;
			string localNoteId = OptionalStringProperty(KEY_FOR_PROMO_LOCAL_NOTE_ID, dictionary);
			// The localization key is required only when a non-empty localNoteId is present;
			// otherwise it is not read and stays null.
			string localNoteLocKey = string.IsNullOrEmpty(localNoteId) ? null : RequiredStringProperty(KEY_FOR_PROMO_LOCAL_NOTE_LOC_KEY, dictionary);
			return new Promo
			{
				Id = RequiredStringProperty(KEY_FOR_PROMO_ID, dictionary),
				Duration = (EditorTimeSpan)RequiredTimeSpanProperty(KEY_FOR_PROMO_DURATION, dictionary),
				LocalNoteId = localNoteId,
				LocalNoteLocKey = localNoteLocKey
			};
		}

		/// <summary>
		/// Example: install at noon on one day with offset "3.00:00:00" gives an expiration at noon
		/// three days later.
		/// </summary>
		private DateTime ExpirationForUserInstall(IDictionary<string, object> expirationDefinition, DateTime userInstallDateTime)
		{
			TimeSpan timeSpan = RequiredTimeSpanProperty(KEY_FOR_EXPIRATION_OFFSET, expirationDefinition);
			return userInstallDateTime.Add(timeSpan);
		}

		/// <summary>
		/// TimeSpan.Parse throws FormatException on bad text; "02:30:00" is two and a half hours.
		/// </summary>
		private TimeSpan RequiredTimeSpanProperty(string propertyName, IDictionary<string, object> propertiesDictionary)
		{
			string value = RequiredStringProperty(propertyName, propertiesDictionary);
			return TimeSpan.Parse(value);
		}

		private DateTime ExpirationFromIso8601(IDictionary<string, object> expirationDefinition)
		{
			string value = RequiredStringProperty(KEY_FOR_ISO_8601_VALUE, expirationDefinition);
			// RoundtripKind keeps the zone marker: a trailing Z gives a UTC DateTime, no marker
			// gives an Unspecified one.
			return DateTime.Parse(value, null, DateTimeStyles.RoundtripKind);
		}

		/// <summary>
		/// An absent key gives null; a present non-string value throws InvalidCastException rather
		/// than being converted.
		/// </summary>
		private string OptionalStringProperty(string propertyName, IDictionary<string, object> jsonObject)
		{
			object value;
			jsonObject.TryGetValue(propertyName, out value);
			return (string)value;
		}

		/// <summary>
		/// The value must be the text "true" or "false" (case-insensitive) or bool.Parse throws;
		/// absent gives false.
		/// </summary>
		private bool ParseOptionalBool(string propertyName, IDictionary<string, object> jsonObject)
		{
			object value;
			jsonObject.TryGetValue(propertyName, out value);
			if (value != null)
			{
				return bool.Parse((string)value);
			}
			return false;
		}

		/// <summary>
		/// A missing key and an explicit null both throw; an empty string passes.
		/// </summary>
		private string RequiredStringProperty(string propertyname, IDictionary<string, object> jsonObject)
		{
			string text = OptionalStringProperty(propertyname, jsonObject);
			if (text == null)
			{
				throw new TargetedOffersServiceException("Missing required property: " + propertyname);
			}
			return text;
		}
	}
}
