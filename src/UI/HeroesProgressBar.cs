/*
 * Shows progress toward a total as a bar and a text label. The bar is sized by setting one
 * component of BarTransform's anchorMax to the filled fraction along the chosen direction. The
 * label comes from ProgressTextFormat. Integer progress is also stored in GoalProgress and
 * GoalTotal, but float progress, which the tween uses, is not. StartProgressTween calls the float
 * overload on each tween update and raises the start and complete signals.
 */
using System;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.UI
{
    public class HeroesProgressBar : MonoBehaviour
    {
        /// <summary>
        /// {0} is the progress and {1} is the total.
        /// </summary>
        public const string PROGRESS_FORMAT = "{0} / {1}";

        [Serializable]
        public class AnimationData
        {
            /// <summary>
            /// The total used during the tween. InitialProgress and FinalProgress are counts toward
            /// it, not fractions.
            /// </summary>
            public int Goal = 0;

            public float InitialProgress = 0.0f;
            public float FinalProgress = 0.0f;
            public float TweenAnimationTime = 0.0f;
            public LeanTweenType TweenType = LeanTweenType.easeOutQuad;
        }
        
        public readonly Signal<HeroesProgressBar> OnTweenStarted = new Signal<HeroesProgressBar>();
        public readonly Signal<HeroesProgressBar> OnTweenComplete = new Signal<HeroesProgressBar>();

        [SerializeField] public string ProgressTextFormat = PROGRESS_FORMAT;
        [SerializeField] public RectTransform BarTransform;
        [SerializeField] public TextMeshProUGUI ProgressLabel;
        [SerializeField] public bool DisableOnEmpty = true;
        [SerializeField] public FillDirection Direction;
        
        /// <summary>
        /// Updated only by the integer SetProgress overload.
        /// </summary>
        [NonSerialized] public int GoalProgress = 0;
        [NonSerialized] public int GoalTotal = 0;
        private LTDescr CurrentTween;

        private void OnDestroy()
        {
            if (CurrentTween == null)
                return;

            CurrentTween.cancel();
            CurrentTween = null;
        }

        public void SetProgress(float progress, int total)
        {
            // The label floors the value while the bar does not. For example, 2.7 of 10 shows "2 /
            // 10" with the bar at 27%.
            int progressInt = Mathf.FloorToInt(progress);
            SetProgressText(progressInt, total);
            // With a total of 0, any positive progress divides to infinity and is clamped to a
            // full bar.
            SetProgressBar(progress / total, total);
        }

        public void SetProgress(int progress, int total)
        {
            SetProgressText(progress, total);
            SetProgressBar(progress, total);
        }

        private void SetProgressBar(int progress, int total)
        {
            GoalProgress = progress;
            GoalTotal = total;
            float progressPct = progress / (float) total;
            SetProgressBar(progressPct, total);
        }

        private void SetProgressBar(float progressPct, int total)
        {
            // Only the upper bound is clamped here.
            if (progressPct > 1.0f)
            {
                progressPct = 1.0f;
            }

            if (DisableOnEmpty)
            {
                // Hides the whole bar when the total is 0 or negative.
                gameObject.SetActive(total > 0);
            }

            switch (Direction)
            {
                case FillDirection.LeftToRight:
                    // For a fraction of 0.25, LeftToRight sets anchorMax.x to 0.25 and RightToLeft
                    // sets it to 0.75. The vertical cases do the same with y.
                    BarTransform.anchorMax = new Vector2(progressPct, BarTransform.anchorMax.y);
                    break;
                case FillDirection.RightToLeft:
                    BarTransform.anchorMax = new Vector2(1 - progressPct, BarTransform.anchorMax.y);
                    break;
                case FillDirection.TopToBottom:
                    BarTransform.anchorMax = new Vector2(BarTransform.anchorMax.x, 1 - progressPct);
                    break;
                case FillDirection.BottomToTop:
                    BarTransform.anchorMax = new Vector2(BarTransform.anchorMax.x, progressPct);
                    break;
            }
        }
        
        private void SetProgressText(int progress, int total)
        {
            // Clamps only the label. For example, 12 of 10 reads "10 / 10" while the bar fraction
            // is clamped separately.
            progress = Mathf.Clamp(progress, 0, total);
            // A null or empty format falls back to PROGRESS_FORMAT.
            string progressString = string.Format(string.IsNullOrEmpty(ProgressTextFormat) ? PROGRESS_FORMAT : ProgressTextFormat, progress, total);
            ProgressLabel.text = progressString;
            ProgressLabel.gameObject.SetActive(!string.IsNullOrEmpty(progressString));
        }

        public LTDescr StartProgressTween(AnimationData data)
        {
            LTDescr tween = TweenFactory.GetInstance().Value(gameObject, (newValue) =>
            {
                // Each tween value refreshes both the label and the bar, with Goal as the total.
                SetProgress(newValue, data.Goal);
            },
                data.InitialProgress,
                data.FinalProgress,
                data.TweenAnimationTime
            );
            tween.tweenType = data.TweenType;
            tween.setOnComplete(OnTrackedTweenCompleted);
            // Dispatched when the tween is created.
            OnTweenStarted.Dispatch(this);

            // Returned so callers can keep or cancel the tween.
            return tween;
        }

        private void OnTrackedTweenCompleted()
        {
            OnTweenComplete.Dispatch(this);
        }

        public enum FillDirection
        {
            LeftToRight,
            RightToLeft,
            TopToBottom,
            BottomToTop
        }
    }
}
