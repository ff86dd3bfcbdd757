/*
 * Effect animation that shows a charge text prefab on the block meter, chosen from the amount
 * charged. It plays the prefab's enter animation and finishes once that animation leaves one of
 * its enter states. The queue polls IsCompleted, and the animation also dispatches CompleteSignal
 * when the text is removed.
 */
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.Game
{
    public class BlockMeterTextAnimation : EffectAnimation
    {
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public ObjectLifecycleManager Terminator { private get; set; }

        public float AmountCharged;
        public BlockMeterViewComponent BlockMeter;
        public BlockMeterAnimationProperties AnimProperties;
        public bool IsLocal;
        bool IsComplete;

        GameObject ChargeText;
        StateMachineBehaviourListener Listener;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            ShowText();
        }

        private void ShowText()
        {
            string prefabName = AnimProperties.GetPrefabFromChargeAmount(AmountCharged);

            // No prefab for this charge amount, so the animation completes at once without showing
            // anything.
            if (string.IsNullOrEmpty(prefabName.Trim()))
            {
                HandleComplete();
                return;
            }

            ChargeText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(prefabName, BlockMeter.gameObject);
            ChargeText.transform.localPosition = AnimProperties.TextLocationOffset;
            Listener = ChargeText.GetComponent<StateMachineBehaviourListener>();
            // Exiting any of the three enter states (the generic one, the local one or the
            // opponent one) ends the text, so completion happens whichever branch the IsLocal
            // parameter sends the animator into.
            Listener.RegisterExitAction(AnimatorStates.EnterState.Id, DestroyText);
            Listener.RegisterExitAction(AnimatorStates.EnterLocalState.Id, DestroyText);
            Listener.RegisterExitAction(AnimatorStates.EnterOpponentState.Id, DestroyText);

            Animator animator = ChargeText.GetComponent<Animator>();
            animator.SetBool(AnimatorParameters.IsLocal.Id, IsLocal);
            animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        /// <summary>
        /// Unregisters from all three states first so that a later state exit cannot destroy the
        /// text or signal completion a second time.
        /// </summary>
        private void DestroyText(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            Listener.UnRegisterExitAction(AnimatorStates.EnterState.Id, DestroyText);
            Listener.UnRegisterExitAction(AnimatorStates.EnterLocalState.Id, DestroyText);
            Listener.UnRegisterExitAction(AnimatorStates.EnterOpponentState.Id, DestroyText);

            Terminator.Destroy(ChargeText);
            HandleComplete();
        }

        private void HandleComplete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
