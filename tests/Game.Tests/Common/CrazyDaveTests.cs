using BravoNor.Common;
using BravoNor.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests.Common
{
    [Collection("Engine")]
    public class CrazyDaveTests
    {
        // Crazy Dave on the landing screen's store tutorial overlay (opened as StoreTutorialScreenManager opens it), driven by the
        // signals his message runner dispatches: his intro ends, each message shows in turn, a tap is heard, and his outro ends.
        [Fact]
        public void CrazyDaveEntersShowsEachMessageHearsATapAndLeaves()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                app.Get<StoreTutorialScreenManager>().ShowLandingScreenTutorial();
                CrazyDaveView dave = null;
                Assert.True(app.RunUntil(() => (dave = Object.FindObjectOfType<CrazyDaveView>()) != null));
                bool introDone = false, outroDone = false, tapped = false;
                app.Get<CrazyDaveIntroCompleteSignal>().AddOnce(() => introDone = true);
                app.Get<CrazyDaveOutroCompleteSignal>().AddOnce(() => outroDone = true);
                app.Get<CrazyDaveTappedSignal>().AddOnce(() => tapped = true);

                app.Get<ShowCrazyDaveSignal>().Dispatch();
                Assert.True(app.RunUntil(() => introDone));
                foreach (string message in new[] { "Howdy, neighbor!", "Let's go shopping!" })
                {
                    app.Get<ShowCrazyDaveMessageSignal>().Dispatch(message);
                    app.RunUntil(() => false, 3);
                    Assert.Equal(message, dave.SpeechBubbleText.text);
                }
                Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(960, 540) });
                Assert.True(app.RunUntil(() => tapped, 2));
                Input.SetTouches();
                Assert.False(outroDone);

                app.Get<HideCrazyDaveSignal>().Dispatch();
                Assert.True(app.RunUntil(() => outroDone));
            }
        }
    }
}
