/*
 * Replaces a missing icon sprite asset with a null object, so callers always get an IconSprites
 * whose lookups return null sprites.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public abstract class IconSpriteGetter
	{
		protected IconSpriteGetter() { }

		public static IconSprites GetValidIconSprites(CardFrameIconSprites iconSprites)
		{
			if (iconSprites == null)
			{
				return new NullIconSprites();
			}
			return iconSprites;
		}
	}

	public class NullIconSprites : IconSprites
	{
		public Sprite GetSpriteByType(CardFrameIconType type)
		{
			return null;
		}
	}
}
