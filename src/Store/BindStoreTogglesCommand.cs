/*
 * Makes changes to either of two store feature toggles dispatch ForceStoreCacheInvalidationSignal.
 */
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.Store
{
	public class BindStoreTogglesCommand : HeroesCommand
	{
		[Inject]
		public FeatureTogglesInterface Toggles { private get; set; }

		[Inject]
		public ForceStoreCacheInvalidationSignal InvalidateStoreOffers { private get; set; }

		public override void Execute()
		{
			// A single delegate is shared by both toggles and ignores which toggle changed; any
			// change triggers the same invalidation.
			System.Action<FeatureToggle> onValueChanged = delegate
			{
				InvalidateStoreOffers.Dispatch();
			};

			FeatureToggle injectDraperTutorialOfferToggle = Toggles.Get("InjectDraperTutorialOffer");
			// Toggles.Get can return null for an absent toggle, which is then skipped instead of
			// subscribed.
			if (injectDraperTutorialOfferToggle != null)
			{
				injectDraperTutorialOfferToggle.OnValueChanged += onValueChanged;
			}

			FeatureToggle draperOfferFromUnityAssetToggle = Toggles.Get("DraperOfferFromUnityAsset");
			if (draperOfferFromUnityAssetToggle != null)
			{
				draperOfferFromUnityAssetToggle.OnValueChanged += onValueChanged;
			}
		}
	}
}
