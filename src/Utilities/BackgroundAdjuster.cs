/*
 * Sizes a background image to fit its text and places a tap-to-continue object below that
 * background; each method does nothing if either argument is null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BravoNor.Utilities {
  public class BackgroundAdjuster {
    /// <summary>
    /// Only the height changes and the current width is kept. Example: text height 80 with padding
    /// 20 gives a sizeDelta of (width, 100).
    /// </summary>
    public static void AdjustBackgroundRectTransform(Image background, TextMeshProUGUI textField, float textPadding) {
      if (null != background && null != textField) {
        var rect = background.rectTransform.rect;
        var newHeight = textField.rectTransform.rect.height + textPadding;
        rect.height = newHeight;
        background.rectTransform.sizeDelta = new Vector2(rect.width, rect.height);
      }
    }

    public static void AdjustTapToContinueText(Image background, GameObject tapToContinueUi, Vector2 offset) {
      if (null != background && null != tapToContinueUi) {
        var tapToContinueRect = (RectTransform)tapToContinueUi.transform;
        var backgroundHeight = background.rectTransform.sizeDelta.y;
        var localPosition = tapToContinueRect.localPosition;
        // Places the object half the background height plus offset.y below the local origin.
        // Example: background height 100 and offset.y 10 give y = -60, with x set to offset.x.
        var localHeight = (backgroundHeight / 2.0f + offset.y) * -1;
        localPosition.x = offset.x;
        localPosition.y = localHeight;
        tapToContinueRect.localPosition = localPosition;
      }
    }
  }
}
