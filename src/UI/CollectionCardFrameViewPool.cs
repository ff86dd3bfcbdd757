/*
 * Pools card frame views in two stages: returned views wait in Returned, still active, until
 * DeactivateReturnedCards hides them and moves them to Available. GetCardFrameView takes from
 * Available first and otherwise builds a bare GameObject with a new view under the parent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Reuses card frame views under one parent. Returned views stay shown until
    /// DeactivateReturnedCards hides them and makes them available again.
    /// </summary>
    public class CollectionCardFrameViewPool
    {
        private readonly GameObject Parent;
        private readonly List<CollectionCardFrameView> Available = new List<CollectionCardFrameView>();
        private readonly List<CollectionCardFrameView> Returned = new List<CollectionCardFrameView>();

        public CollectionCardFrameViewPool(GameObject parent)
        {
            Parent = parent;
        }

        public CollectionCardFrameView GetCardFrameView()
        {
            CollectionCardFrameView view;
            if (Available.Count > 0)
            {
                // Taking the last entry lets RemoveAt avoid shifting the list.
                view = Available[Available.Count - 1];
                Available.RemoveAt(Available.Count - 1);
            }
            else
            {
                var viewObject = new GameObject("PooledCardFrame");
                viewObject.transform.SetParent(Parent.transform, false);
                view = viewObject.AddComponent<CollectionCardFrameView>();
            }
            // Reactivates a view that DeactivateReturnedCards hid.
            view.gameObject.SetActive(true);
            return view;
        }

        /// <summary>
        /// Returning the same view twice lists it twice, so it could later be handed out twice.
        /// </summary>
        public void ReturnCardFrameView(CollectionCardFrameView view)
        {
            Returned.Add(view);
        }

        public void DeactivateReturnedCards()
        {
            foreach (CollectionCardFrameView view in Returned)
            {
                view.gameObject.SetActive(false);
                Available.Add(view);
            }
            Returned.Clear();
        }
    }
}
