using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// What a CollectionCardFrameView shows; Apply puts it on a view, so a copy of a card can be
    /// shown on another view.
    /// </summary>
    public class CollectionCardFrameViewConfiguration
    {
        public int CardId;
        public string CardName;
        public FactionType Faction;
        public RarityValue Rarity;
        public CardColor Color;
        public bool IsFighter;
        public bool IsPower;
        public Sprite CardFace;
        public int Count;
        public bool ShowCount;
        public bool Disabled;

        public void Apply(CollectionCardFrameView view)
        {
            view.SetCard(CardId, CardName);
            view.SetFrame(Faction, Rarity, Color, IsFighter && !IsPower, CardFace);
            view.SetCount(Count, ShowCount);
            view.SetDisabled(Disabled);
        }

        public CollectionCardFrameViewConfiguration Copy()
        {
            return (CollectionCardFrameViewConfiguration)MemberwiseClone();
        }
    }
}
