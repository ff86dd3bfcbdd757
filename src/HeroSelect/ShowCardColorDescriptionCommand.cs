/*
 * Shows the card color description overlay. It sets the injected screen's color, prefab path, name
 * and fade option, then starts the async overlay. The name matches the one the description
 * mediator pops on dismiss.
 */
using BravoNor.Common;
using strange.extensions.command.impl;
using BravoNor.Application;
using BravoNor.Engine.Components;

namespace BravoNor.HeroSelect
{
	public class ShowCardColorDescriptionCommand : HeroesCommand
	{
		[Inject]
		public CardColor CardColor { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public CardColorDescriptionLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.CardColor = CardColor;
			Screen.PrefabPaths.Add("Prefabs/UI/CardColorDescriptionScreen");
			Screen.Name = "CardColorDescriptionScreen";
			Screen.ScreenConfig = new ScreenConfig
			{
				UseFade = true
			};
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
