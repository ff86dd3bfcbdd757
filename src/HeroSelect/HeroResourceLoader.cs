/*
 * Static helpers that load the hero icon config asset once from a fixed resources path and keep it
 * in a static field that both methods share. They return either the create-deck icon or a hero's
 * icon by id. Once the asset is cached, later calls reuse it whichever loader is passed.
 */
using UnityEngine;
using BravoNor.Common;
using BravoNor.Core.Data;

namespace BravoNor.HeroSelect
{
	public abstract class HeroResourceLoader 
	{
		private const string ICON_PATH = "Prefabs/Heroes/SmallIcon/HeroIconResourceConfig";
		private static HeroIconResourceConfig Config;

		public static Sprite LoadSmallIconSpriteForCreateDeck(ResourceLoader resourceLoader)
		{
			Config = Config ?? resourceLoader.LoadResource<HeroIconResourceConfig>(ICON_PATH);
			return Config.GetCreateDeckIcon();
		}

		public static Sprite LoadSmallIconSpriteForHero(ResourceLoader resourceLoader, string heroId)
		{
			Config = Config ?? resourceLoader.LoadResource<HeroIconResourceConfig>(ICON_PATH);
			var sprite = Config[heroId];
			return sprite;
		}

	}
}
