/*
 * Screen transition with no animation. PlayIntro and PlayOutro dispatch their completion signal
 * immediately, inside the same call. It never requests unloading of unused resources and has no
 * GameObject to destroy.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
   public class SynchronousScreenTransitionView : ScreenTransitionView
    {
        private readonly Signal IntroCompleteSignal = new Signal();
        private readonly Signal OutroCompleteSignal = new Signal();

        public Signal GetIntroCompleteSignal()
        {
            return IntroCompleteSignal;
        }

        public Signal GetOutroCompleteSignal()
        {
            return OutroCompleteSignal;
        }

        public void PlayIntro()
        {
            IntroCompleteSignal.Dispatch();
        }

        public void PlayOutro()
        {
            OutroCompleteSignal.Dispatch();
        }

        public bool ShouldUnloadUnusedResources()
        {
            return false;
        }

        public void DestroyGameObject()
        { }
    }
}
