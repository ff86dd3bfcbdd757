/*
 * Applies material property overrides to a renderer through a MaterialPropertyBlock. The block is
 * seeded from the renderer's current block, the typed Set overloads write into it, and
 * SetProperties pushes it to the renderer once. IsMaterialSet then blocks further pushes until
 * Reset. The sprite subclass fixes the renderer type to SpriteRenderer.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
	public abstract class MaterialPropertyBlockModifier<TRenderer> : MaterialPropertyModifierBase
		where TRenderer : Renderer
	{
		protected TRenderer Renderer;
		protected readonly MaterialPropertyBlock PropertyBlock;

		protected MaterialPropertyBlockModifier([CanBeNull] TRenderer renderer, [CanBeNull] MaterialPropertyBlock propertyBlock)
		{
			Renderer = renderer;
			// A block passed in is reused and cleared, so its earlier contents are lost.
			PropertyBlock = propertyBlock ?? new MaterialPropertyBlock();
			IsMaterialSet = false;
			PropertyBlock.Clear();
			if (renderer != null)
			{
				Renderer.GetPropertyBlock(PropertyBlock);
			}
		}

		public override IMaterialPropertyModifier Reset(Renderer targetObject)
		{
			// A renderer that is not a TRenderer becomes null, after which SetProperties does
			// nothing.
			Renderer = targetObject as TRenderer;

			PropertyBlock.Clear();
			if (Renderer != null)
			{
				Renderer.GetPropertyBlock(PropertyBlock);
			}
			IsMaterialSet = false;

			return this;
		}

		protected override IMaterialPropertyModifier Set(int propertyId, float value)
		{
			PropertyBlock.SetFloat(propertyId, value);
			return this;
		}

		protected override IMaterialPropertyModifier Set(int propertyId, Vector4 vec4)
		{
			PropertyBlock.SetVector(propertyId, vec4);
			return this;
		}

		protected override IMaterialPropertyModifier Set(int propertyId, Matrix4x4 mat4)
		{
			PropertyBlock.SetMatrix(propertyId, mat4);
			return this;
		}

		protected override IMaterialPropertyModifier Set(int propertyId, Color color)
		{
			PropertyBlock.SetColor(propertyId, color);
			return this;
		}

		protected override IMaterialPropertyModifier Set(int propertyId, Texture texture)
		{
			PropertyBlock.SetTexture(propertyId, texture);
			return this;
		}

		public override IMaterialPropertyModifier SetProperties()
		{
			// Values set after the first push are not applied until Reset clears the flag.
			if (IsMaterialSet || Renderer == null || PropertyBlock == null)
			{
				return this;
			}

			Renderer.SetPropertyBlock(PropertyBlock);

			IsMaterialSet = true;
			return this;
		}
	}

	public sealed class SpriteRendererMaterialPropertyModifier : MaterialPropertyBlockModifier<SpriteRenderer>
	{
		public SpriteRendererMaterialPropertyModifier([CanBeNull] SpriteRenderer renderer = null, [CanBeNull] MaterialPropertyBlock propertyBlock = null)
			: base(renderer, propertyBlock) { }
	}
}
