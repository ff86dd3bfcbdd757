using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
    /// <summary>
    /// The utility methods that regarding on material sets.
    /// </summary>
    public static class MaterialPropertyModifierUtil
    {
        /// <summary>
        /// A wrapper method for all sprite renderers to set the main texture with the provided material property builder.
        /// </summary>
        /// <param name="spriteRenderers">Sprite renderers.</param>
        /// <param name="propertyBlock">Use this property block to update properties, so the renderer doesn't have to update the sharedMaterial within the renderer; use null to use the sharedMaterial of a renderer.</param>
        public static void SetSpriteRenderersMainSprite([NotNull] SpriteRenderer[] spriteRenderers, [CanBeNull]MaterialPropertyBlock propertyBlock = null)
        {
            // One modifier is created with no renderer and then reused for every element through
            // Reset, which avoids a new allocation per renderer.
            var builder = new SpriteRendererMaterialPropertyModifier(null, propertyBlock);

            // An empty array does nothing. A null array throws.
            for (var i = 0; i < spriteRenderers.Length; i++)
            {
                var spriteRenderer = spriteRenderers[i];
                // The order is Reset, then the values, then SetProperties. Skipping Reset would
                // write into the previous renderer's state.
                builder.Reset(spriteRenderer);
                builder.SetMainSprite(spriteRenderer.sprite);
                builder.SetProperties();
            }
        }

        /// <summary>
        /// A wrapper method for all sprite renderers to set the provided float value with the provided material property builder.
        /// </summary>
        /// <param name="spriteRenderers">Sprite renderers.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="value">The value.</param>
        /// <param name="propertyBlock">Use this property block to update properties, so the renderer doesn't have to update the sharedMaterial within the renderer; use null to use the sharedMaterial of a renderer.</param>
        public static void SetSpriteRenderersMaterialValue([NotNull] SpriteRenderer[] spriteRenderers, ShaderUtils.Property propertyId, float value, [CanBeNull]MaterialPropertyBlock propertyBlock = null)
        {
            // A single builder serves the whole loop, and each SetRendererMaterialValue call
            // resets it to the next renderer.
            var builder = new SpriteRendererMaterialPropertyModifier(null, propertyBlock);

            for (var i = 0; i < spriteRenderers.Length; i++)
            {
                var spriteRenderer = spriteRenderers[i];
                SetRendererMaterialValue(spriteRenderer, propertyId, value, builder);
            }
        }

        /// <summary>
        /// A wrapper method for all sprite renderers to set the provided color with the provided material property builder.
        /// </summary>
        /// <param name="spriteRenderers">Sprite renderers.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="color">The color to set.</param>
        /// <param name="propertyBlock">Use this property block to update properties, so the renderer doesn't have to update the sharedMaterial within the renderer; use null to use the sharedMaterial of a renderer.</param>
        public static void SetSpriteRenderersMaterialValue([NotNull] SpriteRenderer[] spriteRenderers, ShaderUtils.Property propertyId, Color color, [CanBeNull]MaterialPropertyBlock propertyBlock = null)
        {
            var builder = new SpriteRendererMaterialPropertyModifier(null, propertyBlock);

            for (var i = 0; i < spriteRenderers.Length; i++)
            {
                var spriteRenderer = spriteRenderers[i];
                SetRendererMaterialValue(spriteRenderer, propertyId, color, builder);
            }
        }

        /// <summary>
        /// A wrapper method to set the provided float value with the provided material property builder.
        /// </summary>
        /// <param name="spriteRenderer">Sprite renderer.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="value">The value to set.</param>
        /// <param name="propertyBlock">Use this property block to update properties, so the renderer doesn't have to update the sharedMaterial within the renderer; use null to use the sharedMaterial of a renderer.</param>
        public static void SetSpriteRendererMaterialValue([NotNull] SpriteRenderer spriteRenderer, ShaderUtils.Property propertyId, float value, [CanBeNull]MaterialPropertyBlock propertyBlock = null)
        {
            // There is no explicit SetProperties here, because leaving the using block calls
            // Dispose, which applies the value.
            using (var builder = new SpriteRendererMaterialPropertyModifier(spriteRenderer, propertyBlock))
            {
                builder.Set(propertyId, value);
            }
        }

        /// <summary>
        /// A wrapper method to set the provided color with the provided material property builder.
        /// </summary>
        /// <param name="spriteRenderer">Sprite renderer.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="color">The color to set.</param>
        /// <param name="propertyBlock">Use this property block to update properties, so the renderer doesn't have to update the sharedMaterial within the renderer; use null to use the sharedMaterial of a renderer.</param>
        public static void SetSpriteRendererMaterialValue([NotNull] SpriteRenderer spriteRenderer, ShaderUtils.Property propertyId, Color color, [CanBeNull]MaterialPropertyBlock propertyBlock = null)
        {
            using (var builder = new SpriteRendererMaterialPropertyModifier(spriteRenderer, propertyBlock))
            {
                builder.Set(propertyId, color);
            }
        }

        /// <summary>
        /// Despite its name, the color parameter carries a matrix. It goes to the Matrix4x4
        /// overload.
        /// </summary>
        public static void SetRendererMaterialValue<TRenderer>([NotNull]TRenderer renderer, ShaderUtils.Property propertyId, Matrix4x4 color,
            [NotNull] IMaterialPropertyModifier materialPropertyBuilder) where TRenderer : Renderer
        {
            // Reset points the shared builder at this renderer before any value is written. The
            // builder must not be used for another renderer between these three calls.
            materialPropertyBuilder.Reset(renderer);

            // Set the color modulation:
            materialPropertyBuilder.Set(propertyId, color);

            // Assign the material properties to the default sprite material assigned to the image:
            materialPropertyBuilder.SetProperties();
        }

        public static void SetRendererMaterialValue<TRenderer>([NotNull]TRenderer renderer, ShaderUtils.Property propertyId, Vector4 vec4,
            [NotNull]IMaterialPropertyModifier materialPropertyBuilder) where TRenderer : Renderer
        {
            materialPropertyBuilder.Reset(renderer);

            // Set the color modulation:
            materialPropertyBuilder.Set(propertyId, vec4);

            // Assign the material properties to the default sprite material assigned to the image:
            materialPropertyBuilder.SetProperties();
        }

        public static void SetRendererMaterialValue<TRenderer>([NotNull]TRenderer renderer, ShaderUtils.Property propertyId, float value,
            [NotNull]IMaterialPropertyModifier materialPropertyBuilder) where TRenderer : Renderer
        {
            materialPropertyBuilder.Reset(renderer);

            // Set the color modulation:
            materialPropertyBuilder.Set(propertyId, value);

            // Assign the material properties to the default sprite material assigned to the image:
            materialPropertyBuilder.SetProperties();
        }

        public static void SetRendererMaterialValue<TRenderer>([NotNull]TRenderer renderer, ShaderUtils.Property propertyId, Color color,
            [NotNull] IMaterialPropertyModifier materialPropertyBuilder) where TRenderer : Renderer
        {
            materialPropertyBuilder.Reset(renderer);

            // Set the color modulation:
            materialPropertyBuilder.Set(propertyId, color);

            // Assign the material properties to the default sprite material assigned to the image:
            materialPropertyBuilder.SetProperties();
        }

        /// <summary>
        /// Clearing the block makes the renderer fall back to its shared material values.
        /// </summary>
        public static void RemovePropertyBlock([NotNull] Renderer renderer)
        {
            renderer.SetPropertyBlock(null);
        }
    }
}
