using System;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Builds a card's view for a card entity, maps it to the entity and hands it on; complete
    /// once the view is built.
    /// </summary>
    public class CreateCardViewAnimation : EffectAnimation
    {
        public int CardEntityId;
        public int CardGuid;
        public CardViewConfiguration Configuration;
        public GameObject Parent;
        public Action<CardView> OnCreated;
        private bool IsComplete;

        [Inject]
        public CardViewFactory CardViewFactory { private get; set; }

        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            CardViewFactory.CreateCardAsync(CardGuid, Configuration, HandleCreated, Parent);
        }

        private void HandleCreated(CardView card)
        {
            card.SetCardEntityId(CardEntityId);
            ViewMapper.MapView(CardEntityId, card);
            if (OnCreated != null)
            {
                OnCreated(card);
            }
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
