using UnityEngine;
using System.Diagnostics;
using BravoNor.Utilities.Graphics;

namespace BravoNor.Common {
  /// <summary>
  /// This exists because Android doesn't like sprites with ETC1 compression by default, and we need to explicitly enable ETC1 for sprites that have ETC1.
  /// </summary>
  [RequireComponent(typeof(SpriteRenderer))]
  public class AndroidMaterialAlphaFix : MonoBehaviour {
    SpriteRenderer SpriteRenderer;

    /// <summary>
    /// Conditional drops calls to these methods from other code on non-Android builds. Unity still
    /// finds them by name, though.
    /// </summary>
    [Conditional("UNITY_ANDROID")]
    public void Awake() {
      this.SpriteRenderer = GetComponent<SpriteRenderer>();
    }

    [Conditional("UNITY_ANDROID")]
    private void LateUpdate() {
      // Quick return if ETC1 is already enabled
      if (ShaderUtils.IsETC1Enabled(this.SpriteRenderer)) {
        return;
      }

      ShaderUtils.EnableETC1(this.SpriteRenderer);
      ShaderUtils.EnableETC1Global();
    }

    [Conditional("UNITY_ANDROID")]
    private void OnEnable() {
      // The global ETC1 flag is turned on and off together with this component.
      ShaderUtils.EnableETC1Global();
    }

    [Conditional("UNITY_ANDROID")]
    private void OnDisable() {
      ShaderUtils.DisableETC1Global();
    }
  }
}
