/*
 * Builds integer keys for MaterialCache from the inputs that change how a graphic's material
 * renders. Each key hashes an anonymous object holding the material's name, the graphic's main
 * texture and its maskable flag. For images it also holds the alpha-split texture of the sprite in
 * use. Anonymous types combine their members' hashes, so equal inputs give equal keys. A null
 * graphic gives 0.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNull = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities.Graphics {

    public abstract class GraphicMaterialCacheHashCreator<T> : IMaterialCacheHashCreator<T> where T : Graphic {

        #region Implementation of IMaterialCacheHashCreator<in T>

        public abstract int Generate(T obj, Material sourceMaterial);

        /// <summary>
        /// Uses the graphic's current material as the source.
        /// </summary>
        public virtual int Generate(T graphic) {
            return graphic == null ? 0 : Generate(graphic, graphic.material);
        }

        #endregion
    }

    public sealed class MaskableGraphicMaterialCacheHashCreator : GraphicMaterialCacheHashCreator<MaskableGraphic> {

        #region Implementation of IMaterialCacheHashCreator<in MaskableGraphic>

        public override int Generate(MaskableGraphic maskableGraphic, Material sourceMaterial) {
            if (maskableGraphic == null) return 0;

            // Materials are told apart by name only, so two different materials with the same
            // name, texture and flags share a key.
            string materialName = sourceMaterial == null ? string.Empty : sourceMaterial.name;
            return new {
                materialName,
                maskableGraphic.mainTexture,
                maskableGraphic.maskable
            }.GetHashCode();
        }

        #endregion
    }

    public sealed class ImageMaterialCacheHashCreator : GraphicMaterialCacheHashCreator<Image> {

        public ImageMaterialCacheHashCreator() {
            // Default constructior, allow instantiability
        }

        /// <summary>
        /// Handles images that have no sprite.
        /// </summary>
        readonly MaskableGraphicMaterialCacheHashCreator MaskableGraphicHashCreator = new MaskableGraphicMaterialCacheHashCreator();

        #region Implementation of IMaterialCacheHashCreator<in Image>

        public override int Generate(Image image, Material sourceMaterial) {
            if (image == null) return 0;

            string materialName = sourceMaterial == null ? string.Empty : sourceMaterial.name;
            // The override sprite is checked first, the same order as CurrentSprite in
            // ImageAlphaSplitTextureSetter; with neither sprite set, the key has no alpha texture.
            if (image.overrideSprite != null) {
                return GenerateOverrideSpriteHash(image, materialName);
            } else if (image.sprite != null) {
                return GenerateSpriteHash(image, materialName);
            } else {
                return MaskableGraphicHashCreator.Generate(image, sourceMaterial);
            }
        }

        private int GenerateOverrideSpriteHash([NotNull] Image image, string materialName) {
            return new {
                materialName,
                image.mainTexture,
                image.overrideSprite.associatedAlphaSplitTexture,
                image.maskable
            }.GetHashCode();
        }

        private int GenerateSpriteHash([NotNull] Image image, string materialName) {
            return new {
                materialName,
                image.mainTexture,
                image.sprite.associatedAlphaSplitTexture,
                image.maskable
            }.GetHashCode();
        }

        #endregion
    }
}
