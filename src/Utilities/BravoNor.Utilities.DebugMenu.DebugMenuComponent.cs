/*
 * Watches touches for a near-horizontal swipe across most of the screen and then raises
 * ShowOrHideMenuGestureDetected, allowing at most one toggle per half second. Showing draws the
 * given tree through a uGUI renderer that is created on first use and reused for redraws. Hiding
 * disables that renderer and drops it. When cheats are off, the component disables itself at Start
 * and never detects gestures.
 */
using BravoNor.Application;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class DebugMenuComponent : View
    {
        private const float ACTIVATION_COOLDOWN_INTERVAL = 0.5f;
        
        public Signal ShowOrHideMenuGestureDetected = new Signal();
        
        public Sprite MenuButtonSprite;

        private DebugRenderer RenderStrategy;
        private float ActivationCooldown;
        private Touch? FirstTouch;
        
        [Inject]
        public DefineReader DefineReader { private get; set; }

        public void ShowMenu(DebugEntryNode rootEntry)
        {
            // The renderer is kept between calls, so redraws of an open menu reuse it, and a new
            // one is made after each hide.
            RenderStrategy = RenderStrategy ?? new UguiDebugMenuRenderer(MenuButtonSprite);
            RenderStrategy.DrawTree(this, rootEntry);
        }

        public void HideMenu()
        {
            // Expects ShowMenu to have run since the last hide, because the renderer field is null
            // otherwise.
            RenderStrategy.Disable();
            RenderStrategy = null;
        }
        
        protected override void Start()
        {
            if (!DefineReader.IsCheatsEnabled())
            {
                // A disabled component gets no Update calls, so no swipe is ever tracked;
                // base.Start is skipped too.
                enabled = false;
                return;
            }
            base.Start();
        }
        
        private void Update()
        {
            // Unscaled time lets the cooldown run down even while the game's time scale is zero;
            // the value is clamped at 0.
            ActivationCooldown = Mathf.Max(ActivationCooldown - Time.unscaledDeltaTime, 0f);
            // Touches are tracked even during the cooldown, so a touch that begins then is still
            // recorded as the swipe's start.
            var shouldToggleMenu = TrackSwipe();
            if (!shouldToggleMenu || (ActivationCooldown > 0f))
            {
                return;
            }
            ActivationCooldown = ACTIVATION_COOLDOWN_INTERVAL;
            ShowOrHideMenuGestureDetected.Dispatch();
        }

        private bool TrackSwipe()
        {
            if (Input.touchCount <= 0)
            {
                return false;
            }
            var firstTouch = Input.touches[0];
            
            // Moved and Stationary phases fall through, keeping the recorded start touch until the
            // touch ends or is cancelled.
            switch (firstTouch.phase)
            {
                case TouchPhase.Began:
                    FirstTouch = firstTouch;
                    break;
                
                case TouchPhase.Canceled:
                    FirstTouch = null;
                    break;
                
                case TouchPhase.Ended:
                    return IsDebugSwipe(firstTouch);
            }
            return false;
        }

        private bool IsDebugSwipe(Touch endTouch)
        {
            if (FirstTouch == null)
            {
                return false;
            }
            var swipeDistanceX = Mathf.Abs(FirstTouch.Value.position.x - endTouch.position.x);
            var swipeDistanceY = Mathf.Abs(FirstTouch.Value.position.y - endTouch.position.y);

            // On a 1080x1920 screen, a touch from (100, 500) to (1000, 800) gives 900/1080 = 0.83
            // > 0.8 and 300/1920 = 0.16 < 0.2, which counts as a swipe.
            return swipeDistanceX / Screen.width > 0.8 && swipeDistanceY / Screen.height < 0.2;
        }
    }
}
