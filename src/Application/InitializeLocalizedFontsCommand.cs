/*
 * Reads the ValidLanguages ResourceListAsset, copies its ResourceNames to an array and hands it to
 * LocalizedFontProvider.Init in one synchronous step.
 */
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class InitializeLocalizedFontsCommand : TimedCommand
	{
		[Inject]
		public LocalizedFontProvider LocalizedFontProvider { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		private const string VALID_LANGAUGES_ASSET = "Localization/ValidLanguages";

		protected override void OnExecute()
		{
			LocalizedFontProvider.Init(GetValidLanguages());
		}

		private string[] GetValidLanguages()
		{
			ResourceListAsset validLanguageAsset = ResourceLoader.LoadResource<ResourceListAsset>(VALID_LANGAUGES_ASSET);
			return validLanguageAsset.ResourceNames.ToArray();
		}
	}

}
