/*
 * A widget for one superpower entry with its card frame, name label and linked description text,
 * plus serializable size settings that the stack view applies to each card.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class SuperpowerInfoView : MonoBehaviour
    {
        public CollectionCardFrameView CardView;
        public TextMeshProUGUI CardNameLabel;
        public BravoNor.CardInspection.TaggedTextWithTappableLinkView TaggedTextWithTappableLinkView;
        public RectTransform CardHolder;
    }

    [System.Serializable]
    public class SuperpowerStackViewConfig
    {
        public Vector2 CardSizeDelta;
        public Vector2 CardFrameImageDelta;
    }
}
