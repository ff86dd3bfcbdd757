/*
 * Turns Show and Hide calls into request signals and tints the fader image between the hide and
 * show colors. FaderViewMediator listens to these requests, drives the alpha every frame and
 * raises the fully-shown and fully-hidden signals.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class FaderView : View
    {
        public Image FaderImage;
        public Color ShowFaderColor;
        public Color HideFaderColor;
        public float ShowFaderTime;
        public float HideFaderTime;
        public bool StartShown;

        public Signal ShowRequestedSignal = new Signal();
        public Signal BecameFullyShownSignal = new Signal();
        public Signal HideRequestedSignal = new Signal();
        public Signal BecameFullyHiddenSignal = new Signal();

        public void Show()
        {
            ShowRequestedSignal.Dispatch();
        }

        public void Hide()
        {
            HideRequestedSignal.Dispatch();
        }

        public void SetColorAlpha(float alpha)
        {
            // SmoothStep eases both ends, computing t²(3−2t). For example, 0.25 becomes 0.15625
            // and 0.5 stays 0.5.
            float smoothAlpha = Mathf.SmoothStep(0f, 1f, alpha);
            FaderImage.color = Color.Lerp(HideFaderColor, ShowFaderColor, smoothAlpha);
        }
    }
}
