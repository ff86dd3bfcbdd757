/*
 * Mediator that runs the single card reward screen: it loads a mini inspection panel
 * asynchronously, attaches it to the view and plays the view's intro once the panel exists. A
 * continue tap plays the Continue animation, hides the panel and dispatches the card to the local
 * inventory signal; when the animation finishes, CardRewardingCompleteSignal moves the flow on.
 * The CollectingReward flag lets the panel load and the tap arrive in either order.
 */
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Inventory;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using UnityEngine;
using System.Collections.Generic;

namespace BravoNor.GameOver
{
    public class SingleRewardGameOverViewMediator : Mediator
    {
        private const string MINIINSPECTIONPANEL_PREFAB = "Prefabs/UI/MiniInspectionPanel";

        /// <summary>
        /// Kept so OnRemove can cancel a load that has not completed.
        /// </summary>
        private ResourceLoadRequest AvatarLoadRequest;
        private CardInspectionPanelView AttachedInspectionPanelView;
        /// <summary>
        /// Set on the continue tap and never cleared; it suppresses the reveal, the intro and the
        /// inspection overlay for a panel that arrives or is tapped afterwards.
        /// </summary>
        private bool CollectingReward = false;

        [Inject]
        public SingleRewardGameOverView View { private get; set; }

        [Inject]
        public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

        [Inject]
        public CardRewardingCompleteSignal CardRewardingCompleteSignal { private get; set; }

        [Inject]
        public AddCardsToLocalPlayerInventorySignal AddCardsToLocalPlayerInventorySignal { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        public override void OnRegister()
        {
            View.MainCanvas.worldCamera = Camera.main;

            // AddOnce removes the handler after the first dispatch, so repeated taps play the
            // animation and add the card only once.
            View.ContinueButtonTappedSignal.AddOnce(HandleContinueButtonTapped);
            View.ContinueAnimationDidFinishSignal.AddListener(HandleSelectedAnimationFinished);

            // A second route to completion: entering the Animator's DoneState calls the same
            // handler as the view's finished signal, through the two-argument overload.
            View.Animator.GetComponent<StateMachineBehaviourListener>().RegisterEnterAction(AnimatorStates.DoneState.Id, HandleSelectedAnimationFinished);


            StartAvatarLoadRequest();
        }

        public override void OnRemove()
        {
            View.ContinueAnimationDidFinishSignal.RemoveListener(HandleSelectedAnimationFinished);
            View.Animator.GetComponent<StateMachineBehaviourListener>().UnRegisterEnterAction(AnimatorStates.DoneState.Id, HandleSelectedAnimationFinished);
            // Cancels any pending panel load; when no load was started the field is null and
            // nothing is called.
            CancelActiveLoadRequest();
        }

        private void CancelActiveLoadRequest()
        {
            if (AvatarLoadRequest != null)
            {
                AvatarLoadRequest.Cancel();
            }
        }

        private void HandleContinueButtonTapped()
        {
            // Marks collecting so a panel whose load completes later hides itself and skips the
            // intro.
            CollectingReward = true;

            View.PlayAnimation("Continue");

            //Hide inspection panel:
            if (AttachedInspectionPanelView != null)
            {
                // If the panel has not arrived yet, HandleMiniInspectionViewCreated hides it on
                // arrival instead.
                HideAttachedInspectionPanel();
            }

            // Dispatches a one-entry map from the reward card id to 1.
            AddCardsToLocalPlayerInventorySignal.Dispatch(new Dictionary<int,int>{{View.RewardCardId, 1}});
        }

        private void HideAttachedInspectionPanel()
        {
            AttachedInspectionPanelView.PlayFrameHideAnimation();
            AttachedInspectionPanelView.NewMarkerPrefab.SetActive(false);
        }

        /// <summary>
        /// Adapter with the animator listener's event signature; it ignores sender and args and
        /// delegates to the parameterless handler.
        /// </summary>
        private void HandleSelectedAnimationFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            HandleSelectedAnimationFinished();
        }

        private void HandleSelectedAnimationFinished()
        {
            //Tell command to continue and move on to next state:
            CardRewardingCompleteSignal.Dispatch();
        }

        /// <summary>
        /// Wired to the panel's TappedSignal; opens the card inspection overlay for this card
        /// alone, without wrapping, and only before collecting begins.
        /// </summary>
        private void HandleRewardTapped()
        {
            if (!CollectingReward)
            {
                ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
                    {
                        CardsToBeViewed = new List<int>{View.RewardCardId},
                        Wrapping = false
                    });
            }
        }

        private void StartAvatarLoadRequest()
        {
            // Stores the request handle; the panel itself arrives later through
            // HandleMiniInspectionViewCreated.
            AvatarLoadRequest = ResourceInstantiator.InstantiatePrefabAsync<CardInspectionPanelView>(MINIINSPECTIONPANEL_PREFAB, HandleMiniInspectionViewCreated);
        }

        private void HandleMiniInspectionViewCreated(CardInspectionPanelView view)
        {
            AttachedInspectionPanelView = view;
            view.SetInspectedCard(View.RewardCardId);
            view.SetFocusedPanel(true);
            // The reward may already be collecting when the load completes, so the panel is hidden
            // at once rather than revealed.
            if (CollectingReward)
            {
                HideAttachedInspectionPanel();
            }
            else
            {
                view.PlayFrameRevealAnimation();
            }
            view.TappedSignal.AddListener(HandleRewardTapped);

            // Passing false to SetParent keeps the panel's local position, rotation and scale, so
            // it sits relative to the attach point rather than keeping its world placement.
            view.transform.SetParent(View.RewardAttachPoint.transform, false);
            view.gameObject.SetLayerRecursively(View.RewardAttachPoint.layer);

            // The intro animation starts only once the card panel exists, and not after collecting has begun.
            if (!CollectingReward)
            {
                View.PlayAnimation("ReadyToStart");
            }
        }
    }
}
