using System;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A card as the board shows it: the shell with the avatar, frame, back and in-hand sprite
    /// attached to it, and the entity it stands for.
    /// </summary>
    public interface CardView : ViewObject
    {
        int GetCardEntityId();
        void SetCardEntityId(int entityId);
        CardData GetCardData();
        void SetAvatar(CardAvatarView avatar);
        CardAvatarView GetAvatar();
        void SetFrame(CardFrameView frame);
        CardFrameView GetFrame();
        void SetCardBack(CardBackView cardBack);
        CardBackView GetCardBack();
        void SetInHandSpriteAsset(Sprite sprite);
        Sprite GetInHandSprite();
        void Precache(ResourceCache cache, Action onCached);
        void OnCardLoaded(CardData cardData);
        Vector3 GetDesiredScale();
        void SetIsCardHoveringOver(bool isHovering);
        CardVisualEffectManager GetVisualEffectManager();
        void ShowForInspection();
    }
}
