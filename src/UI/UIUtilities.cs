/*
 * Static helpers that push a layer or sort value down a GameObject hierarchy, measure one
 * RectTransform in another's local space, copy RectTransform layout, and set text while showing or
 * hiding an object depending on whether that text is empty. The layer and sprite helpers walk
 * Transform children themselves, while the renderer sorting-layer helpers use
 * GetComponentsInChildren with inactive objects included. Each text helper has a short overload
 * that toggles the text component's own GameObject.
 */
using BravoNor.Utilities;
using TMPro;
using UnityEngine;

namespace BravoNor.UI {
  public static class UIUtilities {
    /// <summary>
    /// Depth-first walk; Transform enumeration lists every direct child, active or not, so inactive
    /// descendants get the layer too.
    /// </summary>
    public static void SetLayerRecursively(this GameObject baseObject, int layer) {
      baseObject.layer = layer;
      foreach (Transform child in baseObject.transform) {
        SetLayerRecursively(child.gameObject, layer);
      }
    }

    public static void SetSpriteSortingLayerRecursively(GameObject baseObject, int layer) {
      SetSpriteSortingLayer(baseObject, layer);
      foreach (Transform child in baseObject.transform) {
        SetSpriteSortingLayerRecursively(child.gameObject, layer);
      }
    }

    /// <summary>
    /// The value goes into the SpriteRenderer's sortingOrder, the order within its sorting layer;
    /// objects without a SpriteRenderer are skipped.
    /// </summary>
    public static void SetSpriteSortingLayer(GameObject baseObject, int layer) {
      SpriteRenderer spriteRenderer = baseObject.GetComponent<SpriteRenderer>();
      if (null != spriteRenderer) {
        spriteRenderer.sortingOrder = layer;
      }
    }

    /// <summary>
    /// Finds the CanvasCameraSetter on objectWithSetter or any ancestor and applies its layer id to
    /// all of baseObject's hierarchy; if none is found nothing changes.
    /// </summary>
    public static void SetRendererSortingLayerFromCanvasCameraSetter(GameObject baseObject, GameObject objectWithSetter) {
      CanvasCameraSetter setter = objectWithSetter.GetComponentInParent<CanvasCameraSetter>();
      if (setter != null) {
        SetRendererSortingLayerRecursively(baseObject, setter.GetLayerId());
      }
    }

    /// <summary>
    /// Passing true includes inactive descendants, so objects switched on later already carry the
    /// layer. Canvases are handled separately because a Canvas is not a Renderer.
    /// </summary>
    public static void SetRendererSortingLayerRecursively(GameObject baseObject, int layerId) {
      Renderer [] renderers = baseObject.GetComponentsInChildren<Renderer>(true);
      for (int i = 0; i < renderers.Length; ++i) {
        renderers [i].sortingLayerID = layerId;
      }

      Canvas [] canvases = baseObject.GetComponentsInChildren<Canvas>(true);
      for (int i = 0; i < canvases.Length; ++i) {
        canvases [i].sortingLayerID = layerId;
      }
    }

    /// <summary>
    /// Same as the recursive version but touches only components on baseObject itself.
    /// </summary>
    public static void SetRendererSortingLayer(GameObject baseObject, int layerId) {
      Renderer[] renderers = baseObject.GetComponents<Renderer>();
      for (int i = 0; i < renderers.Length; ++i) {
        renderers[i].sortingLayerID = layerId;
      }

      Canvas[] canvases = baseObject.GetComponents<Canvas>();
      for (int i = 0; i < canvases.Length; ++i) {
        canvases[i].sortingLayerID = layerId;
      }
    }

    /// <summary>
    /// Maps the child's four world corners into root's local space and returns the axis-aligned box
    /// around them; the child's own children do not widen it. Example: corners mapping to (0,0),
    /// (100,0), (100,50), (0,50) give min (0,0) and max (100,50), so center (50,25) and size
    /// (100,50).
    /// </summary>
    public static Bounds CalculateRelativeRectTransformBoundsIgnoreChildren(RectTransform root, RectTransform child) {
      Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
      Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
      Vector3[] worldCorners = new Vector3[4];
      child.GetWorldCorners(worldCorners);

      for (var j = 0; j < 4; j++) {
        Vector3 relativePoint = root.worldToLocalMatrix.MultiplyPoint3x4(worldCorners[j]);
        min = Vector3.Min(relativePoint, min);
        max = Vector3.Max(relativePoint, max);
      }

      // A zero-size box at min that then encapsulates max is exactly the min-to-max box.
      Bounds bounds = new Bounds(min, Vector3.zero);
      bounds.Encapsulate(max);
      return bounds;
    }

    /// <summary>
    /// Offsets and anchoredPosition are written after the anchors because Unity derives them
    /// relative to the anchors currently set.
    /// </summary>
    public static void CopyRectTransform(RectTransform source, RectTransform destination) {
      destination.pivot = source.pivot;
      destination.sizeDelta = source.sizeDelta;
      destination.anchorMax = source.anchorMax;
      destination.anchorMin = source.anchorMin;
      destination.offsetMin = source.offsetMin;
      destination.offsetMax = source.offsetMax;
      destination.anchoredPosition = source.anchoredPosition;
    }

    /// <summary>
    /// The target is the component's own GameObject; a null component gives a null target and the
    /// call does nothing.
    /// </summary>
    public static void SetKeyDisableIfEmpty(this LocalizedTextSetter textComponent, string key) {
      SetKeyDisableIfEmpty(textComponent, textComponent != null ? textComponent.gameObject : null, key);
    }

    public static void SetKeyDisableIfEmpty(this LocalizedTextSetter textComponent, GameObject gameObjectToToggle, string key) {
      if (textComponent == null) {
        return;
      }

      textComponent.SetKey(key);
      if (gameObjectToToggle == null) {
        return;
      }

      // Example: key "" or null hides the object after SetKey has still received it, while any
      // non-empty key shows it.
      gameObjectToToggle.SetActive(!string.IsNullOrEmpty(key));
    }

    public static void SetTextDisableIfEmpty(this TextMeshProUGUI textComponent, string text) {
      SetTextDisableIfEmpty(textComponent, textComponent != null ? textComponent.gameObject : null, text);
    }

    /// <summary>
    /// Same rules as SetKeyDisableIfEmpty, but the string is written straight to the TextMeshPro
    /// text.
    /// </summary>
    public static void SetTextDisableIfEmpty(this TextMeshProUGUI textComponent, GameObject gameObjectToToggle, string text) {
      if (textComponent == null) {
        return;
      }
      
      textComponent.text = text;
      if (gameObjectToToggle == null) {
        return;
      }

      gameObjectToToggle.SetActive(!string.IsNullOrEmpty(text));
    }
  }
}
