/*
 * Moves a UI object across an overlay canvas through chained setup calls. Call SetOverlayCanvas
 * first, because source and target setup both convert rect transforms into that canvas's space.
 * SetSourceGameObject builds a holder object where the source holder sits and moves the object
 * into it. A target call then picks either a fixed position or a target followed every update.
 * StartFlight tweens progress from 0 to 1, moving the holder between start and target, and can
 * fade it out at the end. On completion, the callback runs and both the holder and this
 * controller's GameObject are destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using BravoNor.Utilities;

namespace BravoNor.UI
{
    public class FlyingUiObjectController : MonoBehaviour
    {
        /// <summary>
        /// All anchored positions here are in this canvas's space.
        /// </summary>
        Canvas OverlayCanvas;

        float TotalTime;
        LeanTweenType TweenType;

        float FadeOutTime;

        float StartDelay;

        RectTransform FlyingGoTransform;
        CanvasGroup FlyingGoCanvasGroup;
        /// <summary>
        /// Captured once, so the flight always starts from where the holder was created.
        /// </summary>
        Vector2 StartingAnchoredPosition;
        GameObject MagicCarpet;

        enum TargetMethod : int
        {
            CachedTargetPosition,
            TrackTargetPosition,
        }
        /// <summary>
        /// Defaults to CachedTargetPosition; with no target set, the position stays Vector2.zero.
        /// </summary>
        TargetMethod TargetTrackingMethod;
        RectTransform TargetRectTransform;
        Vector2 TargetAnchoredPosition;

        Action OnFinished;

        public void SetOverlayCanvas(Canvas overlayCanvas)
        {
            OverlayCanvas = overlayCanvas;
        }

        public FlyingUiObjectController SetSourceGameObject(GameObject gObj, RectTransform startingGameObjectHolder)
        {
            MagicCarpet = CreateMagicCarpet(startingGameObjectHolder, OverlayCanvas);
            FlyingGoTransform = MagicCarpet.GetComponent<RectTransform>();
            FlyingGoCanvasGroup = MagicCarpet.GetComponent<CanvasGroup>();
            StartingAnchoredPosition = FlyingGoTransform.anchoredPosition;
            // Passing false keeps the object's local layout inside the holder.
            gObj.transform.SetParent(FlyingGoTransform, false);
            return this;
        }

        public FlyingUiObjectController TrackTargetRectTransform(RectTransform targetRectTransform)
        {
            TargetRectTransform = targetRectTransform;
            TargetTrackingMethod = TargetMethod.TrackTargetPosition;
            return this;
        }

        public FlyingUiObjectController TrackCurrentTargetRectTransformPosition(RectTransform targetRectTransform)
        {
            // Takes a snapshot now; later moves of the target are ignored.
            ExtractTargetPosition(targetRectTransform, out TargetAnchoredPosition);
            TargetTrackingMethod = TargetMethod.CachedTargetPosition;
            return this;
        }

        public FlyingUiObjectController TrackSpecificTarget(Vector2 targetAnchoredPosition)
        {
            TargetAnchoredPosition = targetAnchoredPosition;
            TargetTrackingMethod = TargetMethod.CachedTargetPosition;
            return this;
        }

        public FlyingUiObjectController SetFlightStyle(float timeToFly, LeanTweenType flightTweenType)
        {
            TotalTime = timeToFly;
            TweenType = flightTweenType;
            return this;
        }

        public FlyingUiObjectController SetFadeOut(float timeToFadeOut)
        {
            FadeOutTime = timeToFadeOut;
            return this;
        }

        public FlyingUiObjectController SetDelay(float delay)
        {
            StartDelay = delay;
            return this;
        }

        public void StartFlight(Action onfinished)
        {
            OnFinished = onfinished;
            // Tweened progress from 0 to 1, shaped by TweenType after StartDelay.
            var tween = TweenFactory.GetInstance().Value (this.gameObject, (float t) => {
                OnFlightTweenUpdated (t);
            },0.0f,1.0f,TotalTime);

            tween.delay = StartDelay;
            tween.tweenType = TweenType;
            tween.onComplete += OnFlightTweenComplete;

            if (FadeOutTime > 0.0f)
            {
                var fadeTween = TweenFactory.GetInstance().Value (this.gameObject, (float a) => {
                    OnFadeTweenUpdated (a);
                }, 1.0f,0.0f,FadeOutTime);

                // The fade ends when the flight ends. For example, TotalTime 1, FadeOutTime 0.3
                // and StartDelay 0.2 give a fade delay of 0.9, so both finish at 1.2 s.
                fadeTween.delay = TotalTime - FadeOutTime + StartDelay;
                fadeTween.tweenType = LeanTweenType.easeInOutQuad;
            }
        }

        void OnFadeTweenUpdated (float alpha)
        {
            FlyingGoCanvasGroup.alpha = alpha;
        }

        void OnFlightTweenUpdated(float alpha)
        {
            Vector2 currentTarget = Vector2.zero;
            switch (TargetTrackingMethod)
            {
                // Recomputed on every update, so a moving target is followed.
                case TargetMethod.TrackTargetPosition:
                    ExtractTargetPosition(TargetRectTransform, out currentTarget);
                    break;
                case TargetMethod.CachedTargetPosition:
                    currentTarget = TargetAnchoredPosition;
                    break;
            }
            
            // Mathf.Lerp clamps alpha to the 0 to 1 range, so tween types that overshoot stop at
            // the ends.
            FlyingGoTransform.anchoredPosition = LerpVector2(StartingAnchoredPosition, currentTarget, alpha);
        }

        void ExtractTargetPosition(Transform targetTransform, out Vector2 targetAnchoredPosition)
        {
            // Copies the target's rect into a temporary transform under the same parent. The copy
            // is then reparented to the overlay with world position kept, which converts it into
            // overlay coordinates.
            GameObject tempRectHolder = new GameObject();
            RectTransform tempRectTransform = tempRectHolder.AddComponent<RectTransform>();
            tempRectTransform.SetParent(targetTransform.parent, false);
            UIUtilities.CopyRectTransform(targetTransform.transform as RectTransform, tempRectTransform);
            tempRectTransform.SetParent(OverlayCanvas.transform, true);
            targetAnchoredPosition = tempRectTransform.anchoredPosition;
            Destroy(tempRectHolder);
        }

        void OnFlightTweenComplete()
        {
            // The callback must be non-null. It runs before the holder and the controller are
            // destroyed.
            OnFinished();
            Destroy(MagicCarpet);
            // Destroys this controller's own GameObject, so each controller flies only once.
            Destroy(this.gameObject);
        }

        Vector2 LerpVector2(Vector2 start, Vector2 target, float alpha)
        {
            float x = Mathf.Lerp(start.x, target.x, alpha);
            float y = Mathf.Lerp(start.y, target.y, alpha);
            return new Vector2(x,y);
        }

        GameObject CreateMagicCarpet(RectTransform existingCardHolder, Canvas overlayCanvas)
        {
            GameObject magicCarpet = new GameObject("MagicCarpet");
            RectTransform rectTransform = magicCarpet.AddComponent<RectTransform>();
            rectTransform.SetParent(existingCardHolder.parent, false);
            // Same conversion as ExtractTargetPosition: copy the rect under the original parent,
            // then move it to the overlay while keeping its world position.
            UIUtilities.CopyRectTransform(existingCardHolder, rectTransform);
            rectTransform.SetParent(overlayCanvas.transform, true);

            CanvasGroup canvasGroup = magicCarpet.AddComponent<CanvasGroup>();
            // Keeps the flying object from catching clicks or raycasts during flight.
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;

            return magicCarpet;
        }
    }
}
