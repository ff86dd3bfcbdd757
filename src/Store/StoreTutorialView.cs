/*
 * View for the in-store tutorial overlay. It caches its required Animator and MessageList on Awake
 * and exposes the message list for the mediator's message runner. It can shift its scrim down to
 * the tutorial offer's row, and it plays enter and exit animations through animator triggers.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Store
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(MessageList))]
    public class StoreTutorialView : View
    {
        public const string PREFAB_PATH = "Prefabs/FTUE/StoreTutorial";

        public GameObject Scrim;
        private MessageList MessageList;

        private Animator Animator;

        protected override void Awake()
        {
            // RequireComponent ensures both components are present on this object, so these
            // lookups find them.
            MessageList = GetComponent<MessageList>();
            Animator = GetComponent<Animator>();
            base.Awake();
        }

        public MessageList GetMessageList()
        {
            return MessageList;
        }

        public void SetScrimToPositionInStore(int index)
        {
            // Index 0 leaves the scrim in place; index 2 moves it down 400 units (2 × 200). Each
            // call shifts from the current position, so repeated calls add up.
            if (index > 0)
            {
                RectTransform scrimTransform = Scrim.GetComponent<RectTransform>();
                Vector2 position = scrimTransform.anchoredPosition;
                position.y -= index * StoreOfferView.HEIGHT; // Shift the anchor to the tutorial offer in the store
                scrimTransform.anchoredPosition = position;
            }
        }

        public void Show()
        {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void Hide()
        {
            Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
        }
    }
}
