/*
 * Builds simple UI boxes on one canvas, each placed by pixel offsets from the canvas's top-left
 * corner. Both text-box builders layer the same way: a holder, then a background Image stretched
 * over it, then a TextMeshProUGUI stretched over it on top, using the font held by
 * DebugCanvasRoot. The fixed variant takes an explicit size, while the auto-size variant lets a
 * layout group and content size fitters grow the holder to fit its text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    public class DebugCanvas : MonoBehaviour
    {
        public DebugCanvasRoot DebugCanvasRoot;
        public Canvas Canvas;

        public Vector2 GetCanvasDimensions()
        {
            return ((RectTransform)Canvas.transform).sizeDelta;
        }
        
        public TextMeshProUGUI CreateTextBox(int x, int y, int width, int height, int fontSize, Color fontColor, Color backgroundColor)
        {
            var boxHolder = CreateFixedBoxHolder(Canvas.transform, x, y, width, height);
            var backgroundHolder = CreateFillParentHolder(boxHolder.transform);
            var image = backgroundHolder.AddComponent<Image>();
            image.color = backgroundColor;
            // The text holder is added after the background holder, so it is the later sibling and
            // Unity draws it over the background.
            var textHolder = CreateFillParentHolder(boxHolder.transform);
            var textMeshProUGUI = textHolder.AddComponent<TextMeshProUGUI>();
            textMeshProUGUI.fontSize = fontSize;
            textMeshProUGUI.font = DebugCanvasRoot.DebugFont;
            return textMeshProUGUI;
        }
        
        public TextMeshProUGUI CreateAutoSizeTextBox(int x, int y, int fontSize, Color fontColor, Color backgroundColor)
        {
            var boxHolder = CreateFitToContentsBoxHolder(Canvas.transform, x, y);
            var backgroundHolder = CreateFillParentHolder(boxHolder.transform);
            var image = backgroundHolder.AddComponent<Image>();
            image.color = backgroundColor;
            // With ignoreLayout the layout group skips the background, so only the text decides
            // the holder's size while the background still stretches through its anchors.
            var layoutElement = backgroundHolder.AddComponent<LayoutElement>();
            layoutElement.ignoreLayout = true;
            var textHolder = CreateFillParentHolder(boxHolder.transform);
            var textMeshProUGUI = textHolder.AddComponent<TextMeshProUGUI>();
            textMeshProUGUI.fontSize = fontSize;
            textMeshProUGUI.font = DebugCanvasRoot.DebugFont;
            // The fitter sizes the text rect to the text's preferred size, which the parent layout
            // group then reports upward.
            var contentSizeFitter = textHolder.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            return textMeshProUGUI;
        }
        
        public GameObject CreateFitToContentsBoxHolder(Transform parent, int x, int y)
        {
            var holder = new GameObject();
            var rectTransform = holder.AddComponent<RectTransform>();
            // Anchors and pivot all sit at the top-left corner, and y is negated because Unity's y
            // axis points up: x=10, y=20 places the box 10 units right of and 20 units below that
            // corner.
            rectTransform.anchorMin = new Vector2(0, 1);
            rectTransform.anchorMax = new Vector2(0, 1);
            rectTransform.pivot = new Vector2(0, 1);
            rectTransform.anchoredPosition = new Vector2(x, -y);
            holder.transform.SetParent(parent, false);
            // The layout group reports its children's preferred size and the fitter resizes the
            // holder to it, so the box grows and shrinks with its contents.
            holder.AddComponent<HorizontalLayoutGroup>();
            var contentSizeFitter = holder.AddComponent<ContentSizeFitter>();
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            return holder;
        }

        public GameObject CreateFixedBoxHolder(Transform parent, int x, int y, int width, int height)
        {
            var holder = new GameObject();
            var rectTransform = holder.AddComponent<RectTransform>();
            rectTransform.anchorMin = new Vector2(0, 1);
            rectTransform.anchorMax = new Vector2(0, 1);
            rectTransform.pivot = new Vector2(0, 1);
            rectTransform.anchoredPosition = new Vector2(x, -y);
            // Because both anchors coincide, sizeDelta here is the box's actual width and height.
            rectTransform.sizeDelta = new Vector2(width, height);
            // Passing false keeps the anchored position and size as local values instead of
            // preserving the world position.
            holder.transform.SetParent(parent, false);
            return holder;
        }

        public GameObject CreateFillParentHolder(Transform parent)
        {
            var holder = new GameObject();
            var rectTransform = holder.AddComponent<RectTransform>();
            rectTransform.SetParent(parent, false);
            rectTransform.localPosition = Vector3.zero;
            // Anchors spanning 0 to 1, combined with zero sizeDelta and zero anchoredPosition,
            // make the rect cover the parent exactly and follow its size.
            rectTransform.sizeDelta = Vector2.zero;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchoredPosition = Vector2.zero;
            return holder;
        }
    }
}
