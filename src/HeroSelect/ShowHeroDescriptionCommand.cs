/*
 * Shows the hero description overlay. It fills the injected screen with the hero config, prefab
 * path and name, plus a config that fades in with the top HUD hidden, then starts the async
 * overlay.
 */
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.UI;

namespace BravoNor.HeroSelect
{
	public class ShowHeroDescriptionCommand : HeroesCommand
	{
		[Inject]
		public HeroConfig HeroConfig { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public HeroDescriptionLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.HeroParams = HeroConfig;
			Screen.PrefabPaths.Add("Prefabs/UI/HeroDescriptionScreen");
			Screen.Name = "HeroDescriptionScreen";
			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig,
				UseFade = true
			};
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
