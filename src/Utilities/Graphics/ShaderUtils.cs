using JetBrains.Annotations;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities.Graphics
{
    /// <summary>
    /// The shader utilities.
    /// </summary>
    public static class ShaderUtils
    {
        /// <summary>
        /// Properties, each corresponding to a shader built-in property or a custom property in our PvZH shaders
        /// </summary>
        public enum Property
        {
            /// <summary>
            /// Invalid is the default value (0), so the modifiers ignore a default or unset
            /// Property.
            /// </summary>
            Invalid,
            MainTexture,
            AlphaTexture,
            AlphaSplitEnabled,
            Saturation,
            Colorize,
            SpriteBound,
            Direction,
            Percentage
        }

        /// <summary>
        /// Convert the material properties to the corresponding ids.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        public static int ConvertToShaderId(Property propertyId)
        {
            // Each enum member maps to an id that Shader.PropertyToID cached once at class load,
            // which avoids a string lookup for every set.
            switch (propertyId)
            {
                case Property.MainTexture:
                    return Properties.MainTexture;
                case Property.AlphaTexture:
                    return Properties.AlphaTexture;
                case Property.AlphaSplitEnabled:
                    return Properties.AlphaSplitEnabled;
                case Property.Saturation:
                    return Properties.Saturation;
                case Property.Colorize:
                    return Properties.Colorize;
                case Property.SpriteBound:
                    return Properties.SpriteBound;
                case Property.Direction:
                    return Properties.Direction;
                case Property.Percentage:
                    return Properties.Percentage;
            }

            // Invalid reaches this line too, so callers must filter it out first, as the modifier
            // base does.
            throw new ArgumentOutOfRangeException("propertyId", propertyId, null);
        }

        /// <summary>
        /// The property ids that defined in Unity or our shaders.
        /// </summary>
        public static class Properties
        {
            //We use these properties:
            //ref://unity3d.com/learn/tutorials/topics/graphics/adding-detailed-textures?playlist=17141#detailPixelShader
            public static readonly int MainTexture = Shader.PropertyToID("_MainTex"),
                AlphaTexture = Shader.PropertyToID("_AlphaTex"),
                AlphaSplitEnabled = Shader.PropertyToID("_AlphaSplitEnabled"),
                Saturation = Shader.PropertyToID("_Saturation"),
                Colorize = Shader.PropertyToID("_Colorize"),
                SpriteBound = Shader.PropertyToID("_SpriteCenterInTexture"),
                Direction = Shader.PropertyToID("_Direction"),
                Percentage = Shader.PropertyToID("_Percentage");
        }

        /// <summary>
        /// The shader keywords that defined in our shader.
        /// </summary>
        public static class Keywords
        {
            /// <summary>
            /// The ETC1 shader keyword to notify if an external alpha texture provided.
            /// </summary>
            public const string ETC1_SHADER_KEYWORD = "ETC1_EXTERNAL_ALPHA";
        }

        #region ETC1
        /// <summary>
        /// Determines whether ETC1 alpha split is enabled in the specified material.
        /// </summary>
        /// <returns><c>true</c> if is ETC1 alpha split enabled; otherwise, <c>false</c>.</returns>
        /// <param name="material">Material.</param>
        public static bool IsETC1Enabled([NotNull]Material material)
        {
            return material.IsKeywordEnabled(Keywords.ETC1_SHADER_KEYWORD);
        }

        /// <summary>
        /// Determines whether ETC1 is enabled on a renderer.
        /// </summary>
        /// <returns><c>true</c> if ETC1 is enabled on a renderer; otherwise, <c>false</c>.</returns>
        /// <param name="renderer">Renderer.</param>
        public static bool IsETC1Enabled([NotNull]SpriteRenderer renderer)
        {
            return IsETC1Enabled(renderer.sharedMaterial);
        }

        /// <summary>
        /// Determines whether ETC1 is enabled on a renderer.
        /// </summary>
        /// <returns><c>true</c> if ETC1 is enabled on a renderer; otherwise, <c>false</c>.</returns>
        /// <param name="image">Renderer.</param>
        public static bool IsETC1Enabled([NotNull]Image image)
        {
            return IsETC1Enabled(image.material);
        }

        /// <summary>
        /// Enables the ETC1 shader keyword for the global shader variants, and have the ETC1 alpha channel set to white.
        /// </summary>
        [Conditional("UNITY_ANDROID")]
        public static void EnableETC1Global()
        {
            // While IsSpriteAtlasEnabled returns true, the early branch below is never taken.
            if (IsSpriteAtlasEnabled() == false)
            {
                DisableETC1Global();
                return;
            }

            // The white alpha texture is bound globally before the keyword is enabled, so
            // materials without their own alpha texture still render opaque colour.
            Shader.SetGlobalTexture(ConvertToShaderId(Property.AlphaTexture), Texture2D.whiteTexture);
            Shader.EnableKeyword(Keywords.ETC1_SHADER_KEYWORD);
        }

        /// <summary>
        /// Disables the ETC 1 shader keyword for the global shader variants.
        /// </summary>
        [Conditional("UNITY_ANDROID")]
        public static void DisableETC1Global()
        {
            // Disabling happens only while sprite atlases are enabled, which matches the guard on
            // enabling.
            if (IsSpriteAtlasEnabled() == false)
            {
                return;
            }

            Shader.DisableKeyword(Keywords.ETC1_SHADER_KEYWORD);
        }

        /// <summary>
        /// Enables the ETC1 shader keyword for a renderer using the shared material.
        /// </summary>
        /// <param name="renderer">Renderer.</param>
        [Conditional("UNITY_ANDROID")]
        public static void EnableETC1([NotNull]SpriteRenderer renderer)
        {
            // This changes the shared material, so every renderer using that material is affected,
            // not only this one.
            EnableETC1(renderer.sharedMaterial);
        }

        /// <summary>
        /// Disables the ETC1 shader keyword for a renderer using the shared material.
        /// </summary>
        /// <param name="renderer">Renderer.</param>
        [Conditional("UNITY_ANDROID")]
        public static void DisableETC1([NotNull]SpriteRenderer renderer)
        {
            DisableETC1(renderer.sharedMaterial);
        }

        /// <summary>
        /// Enables the ETC1 shader keyword for a renderer using the shared material.
        /// </summary>
        /// <param name="renderer">Renderer.</param>
        [Conditional("UNITY_ANDROID")]
        public static void EnableETC1([NotNull]Image renderer)
        {
            // materialForRendering may differ from image.material, which IsETC1Enabled reads for
            // an Image.
            EnableETC1(renderer.materialForRendering);
        }

        /// <summary>
        /// Disables the ETC1 shader keyword for a renderer using the shared material.
        /// </summary>
        /// <param name="renderer">Renderer.</param>
        [Conditional("UNITY_ANDROID")]
        public static void DisableETC1([NotNull]Image renderer)
        {
            DisableETC1(renderer.materialForRendering);
        }

        /// <summary>
        /// Enables the ETC1 shader keyword for a renderer using the shared material.
        /// </summary>
        /// <param name="material">Material.</param>
        [Conditional("UNITY_ANDROID")]
        private static void EnableETC1([NotNull]Material material)
        {
            // Per-material keywords follow the same sprite atlas guard as the global ones.
            if (IsSpriteAtlasEnabled() == false)
            {
                return;
            }

            material.EnableKeyword(Keywords.ETC1_SHADER_KEYWORD);
        }

        /// <summary>
        /// Disables the ETC1 shader keyword for a renderer using the shared material.
        /// </summary>
        /// <param name="material">Material.</param>
        [Conditional("UNITY_ANDROID")]
        private static void DisableETC1([NotNull]Material material)
        {
            if (IsSpriteAtlasEnabled() == false)
            {
                return;
            }

            material.DisableKeyword(Keywords.ETC1_SHADER_KEYWORD);
        }

        /// <summary>
        /// A constant true, so every ETC1 guard in this class passes.
        /// </summary>
        public static bool IsSpriteAtlasEnabled()
        {
            return true;
        }
        #endregion
    }
}
