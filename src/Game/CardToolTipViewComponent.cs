/*
 * Shows a tooltip for one card and places it at a fixed offset from a card or a gravestone. CardId
 * is -1 whenever no card is shown. HiddenSignal fires on each call to Hide.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The card tooltip shown next to a card; HiddenSignal fires when it is hidden again.
    /// </summary>
    public class CardToolTipViewComponent : MonoBehaviour
    {
        public Vector3 CardOffset = new Vector3(0, 2, 0);
        public Vector3 GravestoneOffset = new Vector3(0, 1.5f, 0);

        public readonly Signal<CardToolTipViewComponent> HiddenSignal = new Signal<CardToolTipViewComponent>();

        /// <summary>
        /// -1 means no card is shown.
        /// </summary>
        public int CardId { get; private set; } = -1;

        public void Show(int cardId)
        {
            CardId = cardId;
            // Passing -1 hides the object but does not dispatch HiddenSignal; only Hide does that.
            gameObject.SetActive(cardId != -1);
        }

        public void Hide()
        {
            // Hide dispatches the signal on every call, even when the tooltip was already hidden.
            CardId = -1;
            gameObject.SetActive(false);
            HiddenSignal.Dispatch(this);
        }

        public void UpdatePositionFromCard(Vector3 cardPosition)
        {
            // For example, a card at (1, 0, 0) puts the tooltip at (1, 2, 0) with the default
            // offset.
            transform.position = cardPosition + CardOffset;
        }

        public void UpdatePositionFromGravestone(Vector3 gravestonePosition)
        {
            transform.position = gravestonePosition + GravestoneOffset;
        }
    }
}
