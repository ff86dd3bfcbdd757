/*
 * Places a new screen under a shared ProgressionScreenState and retires the old one. Callers run
 * SetupNextScreen first, which parents NextScreen under ScreenAttachPoint at unit scale, and then
 * Start. The immediate variant swaps the screens at once. The sliding variant tweens the current
 * screen, the next screen and a divider, and it destroys CurrentScreen, promotes NextScreen and
 * clears IsTransitioning only after all its tweens have completed. Both variants write the same
 * state fields, so anything holding that state can read IsTransitioning to avoid overlapping
 * transitions.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor.ProgressionScreen
{
    public interface ProgressionScreenTransition
    {
        void SetupNextScreen();

        void Start();
    }

    public class ImmediateProgressionScreenTransition : ProgressionScreenTransition
    {
        readonly ProgressionScreenState ScreenState;

        public ImmediateProgressionScreenTransition(ProgressionScreenState state)
        {
            ScreenState = state;
        }

        public void SetupNextScreen()
        {
            ScreenState.NextScreen.transform.parent = ScreenState.ScreenAttachPoint.transform;
            ScreenState.NextScreen.transform.localScale = Vector3.one;
            ScreenState.NextScreen.transform.localPosition = Vector3.zero;
        }

        public void Start()
        {
            // The first screen shown has no predecessor, so CurrentScreen can be null here.
            if (null != ScreenState.CurrentScreen)
            {
                GameObject.Destroy(ScreenState.CurrentScreen);
                ScreenState.CurrentScreen = null;
            }

            ScreenState.CurrentScreen = ScreenState.NextScreen;
            ScreenState.NextScreen = null;
            ScreenState.IsTransitioning = false;
        }
    }

    public class SlidingProgressionScreenTransition : ProgressionScreenTransition
    {
        readonly ProgressionScreenState ScreenState;
        /// <summary>
        /// Sign of the slide: 1 brings the new screen in from positive local x and sends the old
        /// one toward negative x, and -1 mirrors that.
        /// </summary>
        readonly int Direction;
        readonly TweenFactory TweenFactory = TweenFactory.GetInstance();
        readonly List<LTDescr> RunningTweens = new List<LTDescr>();
        
        public SlidingProgressionScreenTransition(ProgressionScreenState state, int direction)
        {
            ScreenState = state;
            Direction = direction;
        }

        public void SetupNextScreen()
        {
            // The offset is half the screen width on the side given by Direction. For example,
            // width 25 and direction 1 give x = 12.5, and AnimateNextScreen then slides the screen
            // from there to 0.
            var startPosition = new Vector3(ScreenState.ScreenWidth * 0.5f * Direction, 0, 0);
            ScreenState.NextScreen.transform.parent = ScreenState.ScreenAttachPoint.transform;
            ScreenState.NextScreen.transform.localScale = Vector3.one;
            ScreenState.NextScreen.transform.localPosition = startPosition;
        }

        public void Start()
        {
            AnimateCurrentScreen();
            AnimateNextScreen();
            AnimateDivider();
        }

        void AnimateNextScreen()
        {
            LTDescr tween = TweenFactory.MoveLocalX(ScreenState.NextScreen, 0f, ScreenState.TransitionTime);
            SetupTween(tween);
        }

        void AnimateCurrentScreen()
        {
            float desiredX = ScreenState.ScreenWidth * 0.5f * Direction * -1.0f;
            LTDescr tween = TweenFactory.MoveLocalX(ScreenState.CurrentScreen, desiredX, ScreenState.TransitionTime);
            SetupTween(tween);
        }

        void AnimateDivider()
        {            
            Vector3 pos = ScreenState.TransitionDivider.transform.localPosition;
            // The divider travels half as far as the screens. For width 25 and direction 1 it goes
            // from 6.25 to -6.25, and it is shown only while the slide runs.
            pos.x = ScreenState.ScreenWidth * 0.25f * Direction;
            ScreenState.TransitionDivider.transform.localPosition = pos;
            ScreenState.TransitionDivider.SetActive(true);

            float desiredX = ScreenState.ScreenWidth * 0.25f * Direction * -1.0f;
            LTDescr tween = TweenFactory.MoveLocalX(ScreenState.TransitionDivider, desiredX, ScreenState.TransitionTime);
            SetupTween(tween);
        }

        void SetupTween(LTDescr tween)
        {
            tween.setEase(ScreenState.TransitionEase);
            // LeanTween passes onCompleteParam to onCompleteObject, so OnComplete learns which of
            // the three tweens finished.
            tween.onCompleteObject = OnComplete;
            tween.onCompleteParam = tween;
            RunningTweens.Add(tween);
        }

        /// <summary>
        /// Stops the running tweens without calling OnComplete, so the screen swap never happens
        /// and IsTransitioning keeps its current value.
        /// </summary>
        public void Cancel()
        {
            foreach(LTDescr tween in RunningTweens)
            {
                tween.cancel();
            }
            RunningTweens.Clear();
        }

        void OnComplete(object tween)
        {
            RunningTweens.Remove((LTDescr)tween);
            // The swap waits for the last of the three tweens, whatever order they finish in.
            if(RunningTweens.Count == 0)
            {
                GameObject.Destroy(ScreenState.CurrentScreen);

                ScreenState.CurrentScreen = ScreenState.NextScreen;
                ScreenState.NextScreen = null;
                ScreenState.TransitionDivider.SetActive(false);
                ScreenState.IsTransitioning = false;
            }
        }
    }
}
