/*
 * Hides a GameObject's sprite target behind SpriteSetter. A SpriteRenderer is preferred over a UI
 * Image, and a no-op setter is returned for a null object or one with neither.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
	public static class SpriteSetterFactory
	{
		public static SpriteSetter CreateSpriteSetter(GameObject gameObject)
		{
			if (null == gameObject)
			{
				return new NullSpriteSetter();
			}

			// If the object has both components, the SpriteRenderer wins.
			var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

			if (null != spriteRenderer)
			{
				return new SpriteRendererSpriteSetter(spriteRenderer);
			}

			var imageRenderer = gameObject.GetComponent<Image>();

			if (null != imageRenderer)
			{
				return new ImageSpriteSetter(imageRenderer);
			}

			return new NullSpriteSetter();
		}
	}

	public class NullSpriteSetter : SpriteSetter
	{
		/// <summary>
		/// Silently discards the assigned sprite.
		/// </summary>
		public Sprite sprite { set {} }
	}

	public class SpriteRendererSpriteSetter : SpriteSetter
	{
		readonly SpriteRenderer Renderer;

		public SpriteRendererSpriteSetter(SpriteRenderer renderer)
		{
			Renderer = renderer;
		}

		public Sprite sprite
		{
			set { Renderer.sprite = value; }
		}
	}

	public class ImageSpriteSetter : SpriteSetter
	{
		readonly Image Renderer;

		public ImageSpriteSetter(Image renderer)
		{
			Renderer = renderer;
		}

		public Sprite sprite
		{
			set { Renderer.sprite = value; }
		}
	}
}
