/*
 * Shows a self-destroying toast. On Start it fades in, stays visible, then fades out while
 * drifting upward over its whole lifetime, and finally destroys its GameObject. The mediator
 * subscribes the toast's kill method to the cancel-locked-item signal, so the toast can be removed
 * early. Restart cancels the running coroutine and tweens and replays the sequence from the
 * current alpha.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;
using BravoNor.Utilities;
using BravoNor.UI;

namespace BravoNor.DeckEditor
{
    public class InvalidDeckComponentMediator : Mediator
    {
        [Inject]
        public InvalidDeckComponent View { private get; set; }

        [Inject]
        public CancelLockedItemSignal CancelLockedItemSignal { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            // Subscribes the same method group that OnRemove unsubscribes, so the two calls pair
            // up.
            CancelLockedItemSignal.AddListener(View.KillToastWithAToaster);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            CancelLockedItemSignal.RemoveListener(View.KillToastWithAToaster);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class InvalidDeckComponent : View
    {
        [SerializeField]
        float FadeInTime = 0.8f;

        [SerializeField]
        float FadeOutTime = 0.6f;

        [SerializeField]
        float VisibleTime = 2f;

        /// <summary>
        /// The position tween runs from -Distance to +Distance over the full lifetime. With the
        /// defaults that is -40 to 40 over 0.8 + 2 + 0.6 = 3.4 seconds.
        /// </summary>
        [SerializeField]
        float Distance = 40f;

        [SerializeField]
        public CanvasGroup CanvasGroup;

        RectTransform RectTransform;
        IEnumerator WaitToDestroyEnumerator;

        LTDescr PositionTween;
        LTDescr AlphaTween;

        protected override void Awake ()
        {
            base.Awake ();
            RectTransform = GetComponent<RectTransform>();
        }

        protected override void Start ()
        {
            base.Start ();
            // Alpha starts at 0, so the first fade-in begins from invisible. A Restart fades in
            // from whatever alpha the toast has at that moment.
            CanvasGroup.alpha = 0;

            WaitToDestroyEnumerator = WaitToDestroy();
            StartCoroutine(WaitToDestroyEnumerator);
        }

        internal void KillToastWithAToaster()
        {
            StopToastWait();
            Destroy(gameObject);
        }

        public void Restart()
        {
            StopToastWait();
            WaitToDestroyEnumerator = WaitToDestroy();
            StartCoroutine (WaitToDestroyEnumerator);
        }

        /// <summary>
        /// Stops the coroutine and cancels both tweens. Nulling the tweens makes later calls skip
        /// them.
        /// </summary>
        private void StopToastWait()
        {
            if (WaitToDestroyEnumerator != null)
            {
                StopCoroutine(WaitToDestroyEnumerator);
            }

            if (PositionTween != null)
            {
                PositionTween.cancel();
                PositionTween = null;
            }
            if (AlphaTween != null)
            {
                AlphaTween.cancel();
                AlphaTween = null;
            }
        }

        private IEnumerator WaitToDestroy()
        {
            if (RectTransform != null)
            {
                // The drift covers fade-in, visible time and fade-out together, while the alpha
                // tween covers only the fade-in.
                PositionTween = TweenFactory.GetInstance().Value(gameObject, (value) => {RectTransform.localPosition = new Vector3(RectTransform.localPosition.x, value);}, -Distance, Distance, FadeInTime + VisibleTime + FadeOutTime);
            }
            AlphaTween = TweenFactory.GetInstance().Value(gameObject, (f) => {CanvasGroup.alpha = f;}, CanvasGroup.alpha, 1, FadeInTime);
            yield return new WaitForSeconds(FadeInTime + VisibleTime);
            AlphaTween = TweenFactory.GetInstance().Value(gameObject, (f) => {CanvasGroup.alpha = f;}, 1, 0, FadeOutTime);
            yield return new WaitForSeconds(FadeOutTime);
            KillToastWithAToaster();
        }
    }
}
