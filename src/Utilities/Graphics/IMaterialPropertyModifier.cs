/*
 * Declares a chainable modifier for renderer material properties: every member returns the
 * modifier, so calls can chain, as in Reset(renderer).Set(id, 1f).SetProperties(). Reset is the
 * only member that takes a Renderer, and the sprite overload also names an alpha texture property.
 * Because it is IDisposable, an instance should be disposed once it is no longer used.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
    public interface IMaterialPropertyModifier : IDisposable
    {
        IMaterialPropertyModifier Reset([NotNull] Renderer renderer);
        IMaterialPropertyModifier SetMainSprite([NotNull] Sprite sprite);

        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, [NotNull] Texture texture);
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, [NotNull] Sprite sprite, ShaderUtils.Property alphaTextureId);
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, float value);
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Color color);
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Vector4 vec4);
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Matrix4x4 mat4);

        IMaterialPropertyModifier SetProperties();
    }
}
