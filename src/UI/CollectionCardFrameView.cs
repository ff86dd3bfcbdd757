using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// A card as the collection, deck lists and reward panels show it: its face in a frame of its
    /// faction, rarity and class, its name, an owned-count badge, and a dimmed look when it cannot
    /// be used. The images, labels and badges are optional.
    /// </summary>
    public class CollectionCardFrameView : MonoBehaviour, IPointerClickHandler
    {
        public Image FrameImage;
        public Image CardFaceImage;
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI CountLabel;
        public CanvasGroup CanvasGroup;

        public GameObject HealthRootGameObject;
        public GameObject AttackRootGameObject;
        public GameObject CountRootGameObject;
        public GameObject NewMarkerRootGameObject;
        public GameObject SunCostRootGameObject;

        public float LittleBounceScale = 1.1f;
        public float LittleBounceTime = 0.1f;

        public readonly Signal OnCardTapped = new Signal();

        public int CardId { get; private set; }
        public FactionType Faction { get; private set; }
        public RarityValue Rarity { get; private set; }
        public CardColor Color { get; private set; }
        public int Count { get; private set; }
        public bool ShowsCount { get; private set; }
        public bool IsDisabled { get; private set; }

        public void SetCard(int cardId, string cardName)
        {
            CardId = cardId;
            if (NameLabel != null)
            {
                NameLabel.text = cardName;
            }
        }

        /// <summary>
        /// Fighters show their attack and health; powers and tricks do not.
        /// </summary>
        public void SetFrame(FactionType faction, RarityValue rarity, CardColor color, bool isFighter, Sprite cardFace)
        {
            Faction = faction;
            Rarity = rarity;
            Color = color;
            SetActive(HealthRootGameObject, isFighter);
            SetActive(AttackRootGameObject, isFighter);
            if (CardFaceImage != null)
            {
                CardFaceImage.sprite = cardFace;
            }
        }

        public void SetCount(int count, bool showCount)
        {
            Count = count;
            ShowsCount = showCount;
            if (CountLabel != null)
            {
                CountLabel.text = string.Format("x{0}", count);
            }
            SetActive(CountRootGameObject, showCount);
        }

        public void SetDisabled(bool disabled)
        {
            IsDisabled = disabled;
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = disabled ? 0.5f : 1f;
            }
        }

        /// <summary>
        /// Grows the card a little and back, to answer a tap.
        /// </summary>
        public void AnimLittleBounce()
        {
            LeanTween.scale(gameObject, Vector3.one * LittleBounceScale, LittleBounceTime)
                .setOnComplete(() => LeanTween.scale(gameObject, Vector3.one, LittleBounceTime));
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnCardTapped.Dispatch();
        }

        private static void SetActive(GameObject gameObject, bool active)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(active);
            }
        }
    }
}
