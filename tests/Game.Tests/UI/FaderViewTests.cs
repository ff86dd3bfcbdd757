/*
 * Runs a fader view inside a minimal context whose clock follows frame time, then reverses a fade
 * partway through. The test checks that the new fade starts from the current alpha and that only
 * the final request raises a completion signal. The root is destroyed at the end so the context
 * does not outlive the test.
 */
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.UI
{
    [Collection("Engine")]
    public class FaderViewTests
    {
        /// <summary>
        /// Both clock methods return Time.unscaledTime, so the fade moves on with the engine frames
        /// the test runs.
        /// </summary>
        private class FrameClock : TimeProvider
        {
            public float GetUnscaledTime() { return Time.unscaledTime; }
            public float GetRealTimeSinceStartup() { return Time.unscaledTime; }
        }

        private class FaderContext : MVCSContext
        {
            public FaderContext(MonoBehaviour view) : base(view) { }

            protected override void mapBindings()
            {
                injectionBinder.Bind<TimeProvider>().ToValue(new FrameClock());
                mediationBinder.Bind<FaderView>().To<FaderViewMediator>();
            }
        }

        [Fact]
        public void InterruptedFadeGoesOnFromWhereItIsAndOnlyTheLastRequestSignals()
        {
            var root = new GameObject("Root");
            var contextView = root.AddComponent<ContextView>();
            contextView.context = new FaderContext(contextView);
            var go = new GameObject("Fader");
            // Kept inactive until every field is set, so the view's startup already sees the
            // image, colours and times.
            go.SetActive(false);
            go.transform.SetParent(root.transform);
            var view = go.AddComponent<FaderView>();
            view.FaderImage = go.AddComponent<Image>();
            view.ShowFaderColor = Color.black;
            view.HideFaderColor = new Color(0f, 0f, 0f, 0f);
            // 0.5 s each way, so five frames into the hide the alpha is expected strictly between
            // 0.1 and 0.9.
            view.ShowFaderTime = view.HideFaderTime = 0.5f;
            view.StartShown = true;
            int shown = 0, hidden = 0;
            view.BecameFullyShownSignal.AddListener(() => shown++);
            view.BecameFullyHiddenSignal.AddListener(() => hidden++);
            try
            {
                go.SetActive(true);
                EngineLoop.RunFrame();
                Assert.Equal(1f, view.FaderImage.color.a);

                view.Hide();
                EngineLoop.RunFrames(5);
                float partlyHidden = view.FaderImage.color.a;
                Assert.InRange(partlyHidden, 0.1f, 0.9f);

                // Show is called while the hide is under way; after one frame the alpha has risen
                // from the part-hidden value.
                view.Show();
                EngineLoop.RunFrame();
                Assert.True(view.FaderImage.color.a > partlyHidden);
                EngineLoop.RunFrames(20);
                Assert.Equal(Color.black, view.FaderImage.color);
                // One shown and no hidden: the interrupted hide never reports completion.
                Assert.Equal((1, 0), (shown, hidden));
            }
            finally
            {
                Object.DestroyImmediate(root);
            }
        }
    }
}
