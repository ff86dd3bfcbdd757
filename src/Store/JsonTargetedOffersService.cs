/*
 * Loads targeted store offers, grouped by tab name, from two asynchronous string sources, and
 * caches the merged result until Invalidate is called. GetOffers returns the cache or starts a
 * load. LoadOffers needs the local player's install date and hands everything to a new
 * OffersLoader, which requests both sources at once. Each source's callback parses its JSON into
 * one shared dictionary and sets its own flags, and whichever callback finishes second reports the
 * result. The persistent store is required for success; featured offers are optional and their
 * failures are only logged.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Utilities;

namespace BravoNor.Store
{
	public class JsonTargetedOffersService : Invalidatable, TargetedOffersService
	{
		/// <summary>
		/// Null means not yet loaded or invalidated. A failed load stores null here too, so the
		/// next GetOffers tries again.
		/// </summary>
		private IDictionary<string, IList<Offer>> Offers;

		[Inject(JsonTargetedOffersServiceNamedInjection.PersistentStoreDatasource)]
		public AsyncStringGetter PersistentStoreDatasource { private get; set; }

		[Inject(JsonTargetedOffersServiceNamedInjection.FeaturedOffersDatasource)]
		public AsyncStringGetter FeaturedOffersDatasource { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public FeatureTogglesInterface Toggles { private get; set; }

		[Inject]
		public JsonWrapper JsonWrapper { private get; set; }

		[Inject]
		public OfferParser OfferParser { private get; set; }

		public void GetOffers(Action<bool, IDictionary<string, IList<Offer>>> onCompletion)
		{
			if (Offers != null)
			{
				onCompletion.Invoke(true, Offers);
			}
			else
			{
				// Until a load finishes, Offers stays null, so each call made in the meantime
				// starts its own OffersLoader.
				LoadOffers((bool success) => onCompletion.Invoke(success, Offers));
			}
		}

        public void Invalidate()
        {
            Offers = null;
        }

        private void LoadOffers(Action<bool> onLoaded)
		{
			// Without a local inventory there is no install date, so failure is reported at once
			// and the cache is left untouched.
			if (!PlayerInventoryHolder.HasLocalPlayerInventory())
			{
				Logger.LogError("OFFERS", "Could not get player's install date");
				onLoaded.Invoke(false);
				return;
			}

			DateTime installDate = PlayerInventoryHolder.GetLocalPlayerInventory().GetInstallDateTime();

			// The completion stores the loader's result in Offers, which is null on failure,
			// before passing the success flag on.
			new OffersLoader(installDate, (isSuccess, offers) =>
			{
				Offers = offers;
				onLoaded.Invoke(isSuccess);
			}, PersistentStoreDatasource, FeaturedOffersDatasource, Logger, Toggles, JsonWrapper, OfferParser).Load();
		}

		private class OffersLoader
		{
			private readonly DateTime InstallDate;
			private readonly Action<bool, IDictionary<string, IList<Offer>>> OnCompletion;
			private readonly AsyncStringGetter PersistentStoreDatasource;
			private readonly AsyncStringGetter FeaturedOffersDatasource;
			private readonly ChannelLogger Logger;
			private readonly FeatureTogglesInterface Toggles;
			private readonly JsonWrapper JsonWrapper;
			private readonly OfferParser OfferParser;

			/// <summary>
			/// Set only after the persistent JSON parses completely. Featured completion is set
			/// whatever its outcome, and LoadingFailed records a persistent-store failure.
			/// </summary>
			private bool PersistentStoreLoadingComplete;
			private bool FeaturedOffersLoadingComplete;

			private bool LoadingFailed;

			/// <summary>
			/// The capacity of 3 is only an initial size; the dictionary grows with the number of
			/// groups.
			/// </summary>
			private readonly IDictionary<string, IList<Offer>> AllTabOffersWhileLoading = new Dictionary<string, IList<Offer>>(3);

			public OffersLoader(DateTime installDate,
				Action<bool, IDictionary<string, IList<Offer>>> onCompletion,
				AsyncStringGetter persistentStoreDatasource,
				AsyncStringGetter featuredOffersDatasource,
				ChannelLogger logger,
				FeatureTogglesInterface toggles,
				JsonWrapper jsonWrapper,
				OfferParser offerParser)
			{
				InstallDate = installDate;
				OnCompletion = onCompletion;
				PersistentStoreDatasource = persistentStoreDatasource;
				FeaturedOffersDatasource = featuredOffersDatasource;
				Logger = logger;
				Toggles = toggles;
				JsonWrapper = jsonWrapper;
				OfferParser = offerParser;
			}

			public void Load()
			{
				// Both requests go out back to back, and their callbacks may arrive in either
				// order.
				PersistentStoreDatasource.GetString(PersistentStoreCallback);
				FeaturedOffersDatasource.GetString(FeaturedOffersCallback);
			}

			private void PersistentStoreCallback(bool isSuccess, string json)
			{
				if (isSuccess)
				{
					try
					{
						if (Toggles.IsEnabled("InjectDraperTutorialOffer"))
						{
							// With the toggle on, a fixed JSON fragment is spliced in at character
							// index 11 before parsing. A string shorter than 11 characters makes
							// Substring throw, which is caught below as a failure.
							json = json.Substring(0, 11) + "\"fromAsset\":\"Assets/store/TESTStarterSku2\"},{" +
									json.Substring(11);
						}

						ProcessPersistentStoreJson(json);
					}
					catch (Exception)
					{
						Logger.LogError("OFFERS",
							"ParsePersistentStore of targetedOffers failed");
						LoadingFailed = true;

						// Featured offers have already reported completion, so this callback must
						// report the failure itself; otherwise the featured callback does it
						// through LoadingFailed.
						if (FeaturedOffersLoadingComplete)
						{
							OnCompletion.Invoke(false, null);
						}
					}
				}
				else
				{
					Logger.LogWarning("OFFERS", "Could not get persistentStore from datasource");
					LoadingFailed = true;

					if (FeaturedOffersLoadingComplete)
					{
						OnCompletion.Invoke(false, null);
					}
				}
			}

			private void ProcessPersistentStoreJson(string json)
			{
				// The as-cast gives null when the top level is not a JSON object, and the
				// exception raised then is caught by the caller.
				var data = JsonWrapper.Deserialize(json) as Dictionary <string, object>;
				if (data == null) throw new TargetedOffersServiceException("Could not parse json");

				foreach (var entry in data)
				{
					// Each top-level key is one offer group and its value must be a JSON array.
					// For example, {"a":[...],"b":[...]} adds groups "a" and "b", and a non-array
					// value throws InvalidCastException.
					var offerEntry = (IList<object>) entry.Value;
					AllTabOffersWhileLoading.Add(entry.Key, OfferParser.ParseOffersForGroup(offerEntry, InstallDate));
				}

				PersistentStoreLoadingComplete = true;

				// Reports only when featured offers have already finished; otherwise the featured
				// callback reports.
				if (FeaturedOffersLoadingComplete)
				{
					OnCompletion.Invoke(true, AllTabOffersWhileLoading);
				}
			}

			private void FeaturedOffersCallback(bool isSuccess, string json)
			{
				if (isSuccess)
				{
					try
					{
						ProcessFeaturedOffersJson(json);
					}
					catch (Exception e)
					{
						Logger.LogError("OFFERS", $"ProcessFeaturedOffersJson failed: {e}");
					}
				}
				else
				{
					Logger.LogWarning("OFFERS", "Could not get featuredOffers from datasource");
				}

				// Set regardless of outcome, because missing featured offers do not fail the load.
				FeaturedOffersLoadingComplete = true;

				// If the persistent store is done, the result is success; if it failed, the result
				// is failure; if it is still pending, nothing is reported yet and the persistent
				// callback reports later.
				if (PersistentStoreLoadingComplete)
				{
					OnCompletion.Invoke(true, AllTabOffersWhileLoading);
				}
				else if (LoadingFailed)
				{
					OnCompletion.Invoke(false, null);
				}
			}

			private void ProcessFeaturedOffersJson(string json)
			{
				var offerEntry = JsonWrapper.Deserialize(json) as IList<object>;
				if (offerEntry == null) throw new TargetedOffersServiceException("Could not parse json");

				// Featured offers join the persistent-store groups under the fixed key "featured".
				AllTabOffersWhileLoading.Add("featured", OfferParser.ParseOffersForGroup(offerEntry, InstallDate));
			}
		}
	}
}
