/*
 * Drives a shader-based fill meter on a SpriteRenderer through a material property block. Awake
 * captures the sprite's centre within its texture and sets the initial percentage and direction.
 * The setters then update single properties on that same block.
 */
using BravoNor.Utilities.Graphics;
using UnityEngine;

namespace BravoNor.Game
{
    public class BlockMeterViewComponent : MonoBehaviour
    {
        private SpriteRenderer Renderer;
        public BlockMeterFillDirection FillDirection = BlockMeterFillDirection.Regular;
        public float FillPercentage;
        public GameObject Glow;

        private IMaterialPropertyModifier PropertyBuilder;

        /// <summary>
        /// Runs before the setters can be used, because they rely on PropertyBuilder and Renderer
        /// being assigned here.
        /// </summary>
        public void Awake()
        {
            Renderer = this.GetComponent<SpriteRenderer>();

            var spriteCenter = SpriteUtils.GetSpriteCenterInTexture(Renderer.sprite);

            PropertyBuilder = new SpriteRendererMaterialPropertyModifier(Renderer, new MaterialPropertyBlock())
                .Set(ShaderUtils.Property.SpriteBound, (Vector4) spriteCenter)
                .Set(ShaderUtils.Property.Percentage, FillPercentage)
                .Set(ShaderUtils.Property.Direction, (float) FillDirection)
                .SetProperties();
        }

        public void SetFillPercentage(float targetPercentage)
        {
            FillPercentage = targetPercentage;

            // A value below 1 is sent 0.01 lower, for example 0.5 becomes 0.49, while a full meter
            // at 1 or above is sent unchanged. The public field keeps the unadjusted value.
            var percentage = FillPercentage < 1
                ? FillPercentage - 0.01f
                : FillPercentage;

            PropertyBuilder
                .Set(ShaderUtils.Property.Percentage, percentage)
                .SetProperties();
        }

        public void SetFillDirection(BlockMeterFillDirection fillDirection)
        {
            PropertyBuilder
                .Set(ShaderUtils.Property.Direction, (float)fillDirection)
                .SetProperties();
        }

        public void SetGlowActive(bool isActive)
        {
            // Glow is optional, and a meter without one ignores this call.
            if (Glow == null)
                return;

            Glow.SetActive(isActive);
        }

        public Color ImageColor
        {
            get { return Renderer.color; }
            set { Renderer.color = value; }
        }
    }
}
