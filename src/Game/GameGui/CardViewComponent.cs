/*
 * A card's root view object. The avatar, frame and card back are parented under it and kept as
 * fields, and OnCardLoaded copies the card data's cost, attack, health and colour onto the frame.
 * Its scale follows two flags: hovering multiplies DesiredScale by HoverScale, and a fullscreen
 * animation clears hover, then reapplies the scale when it stops. It also carries the card's
 * entity id, its targeting state (shown through a child target icon) and a visual effect manager
 * owned by this card.
 */
using System;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using UnityEngine;
using BravoNor.Game;

namespace BravoNor.Game.GameGui
{
    /// <summary>
    /// The card shell: the root the card's pieces are attached to. Once loaded it shows the
    /// card's printed values on its frame.
    /// </summary>
    public class CardViewComponent : strange.extensions.mediation.impl.View, CardView, TargetableViewObject
    {
        /// <summary>
        /// Resting scale. GetDesiredScale multiplies it by HoverScale while the card is hovered,
        /// e.g. (1,1,1) becomes (1.2,1.2,1.2) with the default 1.2.
        /// </summary>
        public Vector3 DesiredScale = Vector3.one;
        public float HoverScale = 1.2f;

        /// <summary>
        /// Stays -1 until SetCardEntityId runs, so gesture data created before then carries -1.
        /// </summary>
        private int CardEntityId = -1;
        private CardData CardData;
        private CardAvatarView Avatar;
        private CardFrameView Frame;
        private CardBackView CardBack;
        private Sprite InHandSprite;
        private readonly CardVisualEffectManager VisualEffects = new CardVisualEffectManager();

        public bool IsHoveredOver { get; private set; }

        /// <summary>
        /// True while the card plays an animation over the whole screen (see
        /// FullScreenAnimationStateBehaviour); the card is not hovered meanwhile.
        /// </summary>
        public bool IsInFullscreenAnimation { get; private set; }

        public void StartFullscreenAnimation()
        {
            IsInFullscreenAnimation = true;
            // Only the flag is cleared here; the scale is left as it is until
            // StopFullscreenAnimation reapplies it.
            IsHoveredOver = false;
        }

        public void StopFullscreenAnimation()
        {
            IsInFullscreenAnimation = false;
            // Hover was cleared at the start, so this reapplies plain DesiredScale unless hover
            // was set again during the animation.
            transform.localScale = GetDesiredScale();
        }

        public int GetCardEntityId()
        {
            return CardEntityId;
        }

        public void SetCardEntityId(int entityId)
        {
            CardEntityId = entityId;
        }

        public CardData GetCardData()
        {
            return CardData;
        }

        public void SetAvatar(CardAvatarView avatar)
        {
            Avatar = avatar;
            // The field is set even when avatar is null; Attach then skips the parenting.
            Attach(avatar);
        }

        public CardAvatarView GetAvatar()
        {
            return Avatar;
        }

        public void SetFrame(CardFrameView frame)
        {
            Frame = frame;
            Attach(frame);
            // A frame prefab names its colour scheme asset; one without gets the default colours.
            var frameComponent = frame as CardFrameViewComponent;
            if (frameComponent != null && frameComponent.ColorScheme == null)
            {
                frameComponent.ColorScheme = ScriptableObject.CreateInstance<ScriptableObjectColorScheme>();
            }
        }

        public CardFrameView GetFrame()
        {
            return Frame;
        }

        public void SetCardBack(CardBackView cardBack)
        {
            CardBack = cardBack;
            Attach(cardBack);
        }

        public CardBackView GetCardBack()
        {
            return CardBack;
        }

        public void SetInHandSpriteAsset(Sprite sprite)
        {
            InHandSprite = sprite;
        }

        public Sprite GetInHandSprite()
        {
            return InHandSprite;
        }

        /// <summary>
        /// Only the avatar has resources to precache; without one the card is ready at once.
        /// </summary>
        public void Precache(ResourceCache cache, Action onCached)
        {
            if (Avatar != null)
            {
                Avatar.Precache(cache, onCached);
            }
            else
            {
                onCached();
            }
        }

        public void OnCardLoaded(CardData cardData)
        {
            CardData = cardData;
            // Renames the GameObject after the prefab, e.g. PrefabName Knight gives Card_Knight.
            name = "Card_" + cardData.PrefabName;
            // Values go only to a frame that is already set. A frame set after this call keeps
            // whatever values it had, so SetFrame must come first.
            if (Frame != null)
            {
                Frame.SetSunCost(cardData.DisplaySunCost);
                Frame.SetInitialAttack(cardData.DisplayAttack);
                Frame.SetInitialHealth(cardData.DisplayHealth);
                Frame.SetColor(cardData.Color);
            }
        }

        public Vector3 GetDesiredScale()
        {
            return IsHoveredOver ? DesiredScale * HoverScale : DesiredScale;
        }

        public void SetIsCardHoveringOver(bool isHovering)
        {
            IsHoveredOver = isHovering;
            transform.localScale = GetDesiredScale();
        }

        /// <summary>
        /// The card as the inspection panel shows it: its art and frame in their inspect state.
        /// </summary>
        public void ShowForInspection()
        {
            if (Avatar != null)
            {
                Avatar.ShowForInspection();
            }
            // Only the component frame type has an inspect state; other CardFrameView
            // implementations are left as they are.
            if (Frame is CardFrameViewComponent)
            {
                ((CardFrameViewComponent)Frame).ShowForInspection();
            }
        }

        public CardVisualEffectManager GetVisualEffectManager()
        {
            return VisualEffects;
        }

        public TargetState TargetState { get; private set; }

        public void SetTargetState(TargetState state)
        {
            TargetState = state;
            // The true argument includes inactive children, so the icon's state is updated even
            // while it is hidden.
            TargetIconViewComponent icon = GetComponentInChildren<TargetIconViewComponent>(true);
            if (icon != null)
            {
                icon.SetState(state);
            }
        }

        public bool HandleCardHover(Vector2 cardPosition)
        {
            // A card with TargetState None never counts as hovered. Every call also rewrites the
            // scale through SetIsCardHoveringOver.
            bool isHovered = TargetState != TargetState.None && Overlaps(cardPosition);
            SetIsCardHoveringOver(isHovered);
            return isHovered;
        }

        public EntityGestureData CreateGestureData(Vector2 position)
        {
            return new EntityGestureData { EntityId = CardEntityId, Position = position };
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            return false;
        }

        private void Attach(ViewObject piece)
        {
            if (piece != null)
            {
                // Passing false keeps the piece's local position, rotation and scale relative to
                // the card instead of keeping its world placement.
                piece.GetGameObject().transform.SetParent(transform, false);
            }
        }
    }
}
