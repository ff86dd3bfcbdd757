/*
 * Shows a timed tooltip when an opponent's card is revealed. Tooltips are taken from a stack pool,
 * and a new one is instantiated from the prefab under the context root only when the pool is
 * empty. Each shown tooltip listens for its own hidden signal; when it is hidden, it unsubscribes
 * and is pushed back onto the pool. A scheduled coroutine hides the tooltip after the reveal
 * tooltip time from the pace config.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game {
    public class InGameCardTooltipManager {
        private readonly Stack<CardToolTipViewComponent> TooltipPool = new Stack<CardToolTipViewComponent>();

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public AsyncScheduler JobScheduler { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        public void ShowOnRevealTooltip(CardView card) {
            int cardId = card.GetCardEntityId();
            bool isLocalCard = GameModel.IsLocalPlayersCard(cardId);

            if (!isLocalCard) {
                ShowTooltip(card, cardId);
            }
        }

        private void ShowTooltip(ViewObject card, int cardId) {
            CardToolTipViewComponent tooltip = AcquireTooltip();
            // The listener is added on each show and removed in the handler, so each show and hide
            // cycle adds and removes exactly one subscription.
            tooltip.HiddenSignal.AddListener(HandleTooltipHidden);
            tooltip.Show(cardId);
            Vector3 cardRootPosition = card.GetGameObject().transform.position;
            tooltip.UpdatePositionFromGravestone(cardRootPosition);
            // In this class the timer is the only caller of Hide. The tooltip returns to the pool
            // only once its hidden signal fires.
            JobScheduler.ScheduleCoroutine(RunTooltipTimer(tooltip));
        }

        private void HandleTooltipHidden(CardToolTipViewComponent tooltip) {
            tooltip.HiddenSignal.RemoveListener(HandleTooltipHidden);
            TooltipPool.Push(tooltip);
        }

        private CardToolTipViewComponent AcquireTooltip() {
            if (TooltipPool.Count > 0) {
                return TooltipPool.Pop();
            }
            var tooltip = ResourceInstantiator.InstantiatePrefab<CardToolTipViewComponent>(
                "Prefabs/UI/Game/ToolTipUI", RootView);
            return tooltip;
        }

        private IEnumerator RunTooltipTimer(CardToolTipViewComponent tooltip) {
            // The delay is read when the coroutine body first runs, so a later config change
            // affects only tooltips shown afterwards.
            float time = GameConfig.GamePaceConfig.RevealTooltipTime;
            yield return new WaitForSeconds(time);
            tooltip.Hide();
        }
    }
}
