using System.Diagnostics;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
    /// <summary>
    /// Base property modifier for Unity's built-in material
    /// Note:
    /// The changes won't take effect until 'SetProperties' is invoked.
    /// ETC1 alpha texture is also set up.
    /// </summary>
    /// <remarks>
    /// Properties passed as a string are not supported, as the look up cost seems to be quite expensive.
    /// This could potentially be optimized by caching the property Id in a dictionary or a custom property class.
    /// But it is not recommended to set values through string once the project has a lot of material assets and a lot changes at runtime.
    /// </remarks>
    public abstract class MaterialPropertyModifierBase : System.IDisposable, IMaterialPropertyModifier
    {
        /// <summary>
        /// Invoked when you are done setting the properties.
        /// </summary>
        /// <returns>The property builder.</returns>
        public abstract IMaterialPropertyModifier Reset(Renderer renderer);

        /// <summary>
        /// A flag indicates whether the setting for the current renderer is complete.
        /// This is used to determine whether we should call 'SetProperties                ' again when being disposed.
        /// This will be true if the values are set as the renderer's shared material,
		/// and is also true if 'SetProperties' is invoked, since the material is set by Unity's Renderer.SetPropertyBlock() 
        /// but is for this renderer only.
        /// </summary>
        protected bool IsMaterialSet;

        #region Template implementation

        /// <summary>
        /// Set the specified property with a texture.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="texture">Texture.</param>
        protected abstract IMaterialPropertyModifier Set(int propertyId, [NotNull]Texture texture);

        /// <summary>
        /// Set the specified property with a single float value.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="value">The value to set.</param>
        protected abstract IMaterialPropertyModifier Set(int propertyId, float value);

        /// <summary>
        /// Set the specified property with a vector4 value.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name=" vec4">The value.</param>
        protected abstract IMaterialPropertyModifier Set(int propertyId, Vector4 vec4);

        /// <summary>
        /// Set the specified property with a matrix4x4 value.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param> 
        /// <param name="mat4">The value.</param>
        protected abstract IMaterialPropertyModifier Set(int propertyId, Matrix4x4 mat4);

        /// <summary>
        /// Set the specified property with a color value.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="color">The color to set.</param>
        protected abstract IMaterialPropertyModifier Set(int propertyId, Color color);

        #endregion

        /// <summary>
        /// Sends the sprite's texture to the main texture slot and, on Android builds only, its
        /// split alpha texture to the alpha slot.
        /// </summary>
        public virtual IMaterialPropertyModifier SetMainSprite(Sprite sprite)
        {
            return Set(ShaderUtils.Property.MainTexture, sprite, ShaderUtils.Property.AlphaTexture);
        }

        /// <summary>
        /// Set the specified property with a texture.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="texture">Texture.</param>
        public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Texture texture)
        {
            // An Invalid property is skipped without error, so a caller can pass Invalid to mean
            // "leave this alone" and still chain.
            if (IsInvalidProperty(propertyId))
            {
                return this;
            }

            // Clearing the flag marks pending changes, so Dispose will apply them through
            // SetProperties.
            IsMaterialSet = false;
            return Set(ShaderUtils.ConvertToShaderId(propertyId), texture);
        }

        /// <summary>
        /// Determines whether the property id is invalid.
        /// </summary>
        /// <returns><c>true</c> if is invalid; otherwise, <c>false</c>.</returns>
        /// <param name="property">Property.</param>
        private bool IsInvalidProperty(ShaderUtils.Property property)
        {
            return ShaderUtils.Property.Invalid == property;
        }
        /// <summary>
        /// Set the specified property with a texture.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="sprite">Sprite.</param>
        /// <param name="alphaTextureId">Alpha texture identifier.</param>
        public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Sprite sprite, ShaderUtils.Property alphaTextureId)
        {
            // Checked before reading sprite, so an Invalid main id returns before anything is set.
            if (IsInvalidProperty(propertyId))
            {
                return this;
            }

            // Goes through the public overload, so the flag is cleared and the id is converted
            // there. A null sprite throws here.
            Set(propertyId, sprite.texture);
            // This call is removed in every build without UNITY_ANDROID, because of the
            // Conditional attribute.
            SetAlphaTexture(alphaTextureId, sprite);
            return this;
        }

        /// <summary>
        /// Sets the alpha texture for ETC1 compression format.
        /// </summary>
        /// <param name="alphaTextureId">Alpha texture identifier.</param>
        /// <param name="sprite">Sprite.</param>
        [Conditional("UNITY_ANDROID")]
        private void SetAlphaTexture(ShaderUtils.Property alphaTextureId, Sprite sprite)
        {
            //The sprites from a sprite atlas sometimes don't have their associatedAlphaSplitTexture set.
            //Which causes pictures to have no color. To fix this, explicitly set a white texture.
            if (null == sprite.associatedAlphaSplitTexture)
            {
                // A white alpha texture leaves the main texture's colour unchanged. The alpha slot
                // is never left holding the previous sprite's texture.
                Set(alphaTextureId, Texture2D.whiteTexture);
            }
            else
            {
                Set(alphaTextureId, sprite.associatedAlphaSplitTexture);
            }
        }

        /// <summary>
        /// Set the specified property with a single float value.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="value">The value to set.</param>
        public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, float value)
        {
            if (IsInvalidProperty(propertyId))
            {
                return this;
            }

            IsMaterialSet = false;
            return Set(ShaderUtils.ConvertToShaderId(propertyId), value);
        }

        /// <summary>
        /// Set the specified property with a vector4 value.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name=" vec4">The value.</param>
        public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Vector4 vec4)
        {
            if (IsInvalidProperty(propertyId))
            {
                return this;
            }

            IsMaterialSet = false;
            return Set(ShaderUtils.ConvertToShaderId(propertyId), vec4);
        }

        /// <summary>
        /// Set the specified property with a matrix4x4 value.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param> 
        /// <param name="mat4">The value.</param>
        public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Matrix4x4 mat4)
        {
            if (IsInvalidProperty(propertyId))
            {
                return this;
            }

            IsMaterialSet = false;
            return Set(ShaderUtils.ConvertToShaderId(propertyId), mat4);
        }

        /// <summary>
        /// Subclasses override this to apply the values to the renderer, and must still call it so
        /// the flag ends up true.
        /// </summary>
        public virtual IMaterialPropertyModifier SetProperties()
        {
            IsMaterialSet = true;
            return this;
        }

        public IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Color color)
        {
            if (IsInvalidProperty(propertyId))
            {
                return this;
            }

            IsMaterialSet = false;
            return Set(ShaderUtils.ConvertToShaderId(propertyId), color);
        }

        /// <summary>
        /// Dispose applies pending values, so a using block sets properties on exit without an
        /// explicit SetProperties call.
        /// </summary>
        public void Dispose()
        {
            SetProperties();
        }
    }
}
