/*
 * Keeps the hand's cards in a list and parents each added card under itself. After every add or
 * remove it lays out the whole row again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A hand laid out as a row of cards under this object, CardSpacing apart and centred.
    /// </summary>
    public class HandViewComponent : MonoBehaviour, HandView, ViewObject
    {
        public float CardSpacing = 1.5f;

        protected readonly List<CardView> Cards = new List<CardView>();

        public virtual void AddCard(CardView card)
        {
            Cards.Add(card);
            card.GetGameObject().transform.SetParent(transform, false);
            RepositionCards();
        }

        public virtual void RemoveCard(CardView card)
        {
            // A card not in the hand leaves the list unchanged; a removed card stays parented
            // here.
            Cards.Remove(card);
            RepositionCards();
        }

        public List<CardView> GetCards()
        {
            // Returns a copy, so callers can't change the hand's list.
            return new List<CardView>(Cards);
        }

        public virtual void RepositionCards()
        {
            for (int i = 0; i < Cards.Count; i++)
            {
                Cards[i].GetGameObject().transform.localPosition = GetSlotPosition(i);
            }
        }

        protected Vector3 GetSlotPosition(int index)
        {
            // Offsets each card from the centre, e.g. 3 cards at spacing 1.5 sit at x = -1.5, 0
            // and 1.5, and 4 cards sit at -2.25, -0.75, 0.75 and 2.25.
            return new Vector3((index - (Cards.Count - 1) / 2f) * CardSpacing, 0, 0);
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            return false;
        }
    }
}
