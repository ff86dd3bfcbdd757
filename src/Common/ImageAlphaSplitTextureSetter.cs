/*
 * Gives an Image a cached copy of its material and fills in alpha-split shader properties from the
 * sprite being shown. Awake hashes the image and material, takes a copy from a static
 * MaterialCache shared by every instance and registers for dirty-material events. Each event
 * rehashes, swaps to the matching copy and drops the old reference, and OnDestroy drops the last
 * one. When the UI rebuilds the material, GetModifiedMaterial writes the alpha texture and flag
 * only while DoOnce is set or the sprite has changed since the last write.
 */
using BravoNor.Common;
using BravoNor.Utilities.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Common {

    [RequireComponent(typeof(Image))]
    [DisallowMultipleComponent]
    public class ImageAlphaSplitTextureSetter : MonoBehaviour, IMaterialModifier {

        private Image Image;
        private Sprite CurrentSprite {
            get {
                return Image.overrideSprite ?? Image.sprite;
            }
        }

        private Sprite LastUsedSprite;

        /// <summary>
        /// Static, so images whose hashes match are handed the same material copy.
        /// </summary>
        private static readonly MaterialCache Cache = new MaterialCache();

        private readonly ImageMaterialCacheHashCreator HashCreator = new ImageMaterialCacheHashCreator();
        private bool DoOnce;
        private int HashCode;

        private void Awake() {
            Image = GetComponent<Image>();

            // Create a new unique material.
            Material material = Image.material;
            HashCode = HashCreator.Generate(Image, material);
            Image.material = Cache.GetMaterial(HashCode, material);

            // Change unique material if the base material is changed.
            Image.RegisterDirtyMaterialCallback(OnMaterialChangedCallback);
        }

        private void OnMaterialChangedCallback() {
            Material material = Image.material;
            int newHashCode = HashCreator.Generate(Image, material);
            // The copy keeps the source's name, so rehashing after the assignment below gives the
            // same value and stops here instead of taking another reference.
            if (newHashCode == HashCode) return;

            int oldHashCode = HashCode;

            HashCode = newHashCode;
            Image.material = Cache.GetMaterial(HashCode, material);

            // The old reference is dropped only after the image has switched, so its copy can be
            // destroyed once nothing else holds it.
            Cache.RemoveReference(oldHashCode);
            DoOnce = true;
        }

        private void OnDestroy() {
            Image.UnregisterDirtyMaterialCallback(OnMaterialChangedCallback);
            Cache.RemoveReference(HashCode);
        }

        private void OnEnable() {
            DoOnce = true;
        }

        private void SetAlphaTexture(Material baseMaterial) {
            Texture2D alphaTex = TryFindAlphaSplitTexture();
            // True when no alpha texture is found; the shader flag is then 0, white is bound as
            // the texture, and DoOnce stays set so later rebuilds try again.
            bool enabled = alphaTex == null;

            baseMaterial.SetFloat(ShaderUtils.Properties.AlphaSplitEnabled, enabled ? 0f : 1f);
            baseMaterial.SetTexture(ShaderUtils.Properties.AlphaTexture, alphaTex ?? Texture2D.whiteTexture);

            DoOnce = enabled;
        }

        private Texture2D TryFindAlphaSplitTexture() {
            if (Image == null) return null;

            LastUsedSprite = CurrentSprite;
            // The sprite is recorded even when null, so GetModifiedMaterial can compare against it
            // and skip repeat writes.
            return LastUsedSprite == null ? null : CurrentSprite.associatedAlphaSplitTexture;
        }

        #region Implementation of IMaterialModifier

        public Material GetModifiedMaterial(Material baseMaterial) {
            if (!DoOnce) {
                if (Image == null || CurrentSprite == LastUsedSprite) return baseMaterial;
            }

            SetAlphaTexture(baseMaterial);
            return baseMaterial;
        }

        #endregion
    }
}
