/*
 * Decides whether the trigger's tutorial panel is shown, counts the showing in the player's tags,
 * and loads the panel as an overlay screen named after the base screen. The request's
 * OnTutorialDismissed fires in both outcomes: at once when skipped, or from the panel's dismiss
 * handler after the overlay is popped.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Tutorial
{
    /// <summary>
    /// Overlays the trigger's tutorial panel when the trigger fires and has not been seen its
    /// number of times (0 is no limit), and tags it as seen once more. Dismissing the panel pops it
    /// and tells the request.
    /// </summary>
    public class ShowTutorialCommand : HeroesCommand
    {
        [Inject] public TutorialRequest Request { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public UserService UserService { private get; set; }
        [Inject] public TutorialOverlayedSignal TutorialOverlayedSignal { private get; set; }
        [Inject] public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            TutorialTrigger trigger = Request.TutorialTrigger;
            UserTag tag = trigger.GetTutorialTag();
            // Skipped when the tag count has reached the limit, e.g. limit 2 and tag value 2; a
            // limit of 0 or the debug flag skips the count check altogether.
            bool seenEnough = !trigger.IsDebugIgnoreSeenTag() && trigger.GetTriggerCount() > 0
                              && UserService.GetTagValue(tag) >= trigger.GetTriggerCount();
            if (seenEnough || !trigger.ShouldTrigger())
            {
                Request.OnTutorialDismissed.Dispatch();
                return;
            }

            // The showing is counted and saved before the panel loads, so it counts even if the
            // panel is never dismissed.
            UserService.Tag(tag, 1);
            UserService.Save();

            string screenName = Request.BaseScreenName + "Tutorial";
            // Local copies for the closures, so the dismiss handler pops this screen name and
            // answers this request.
            TutorialRequest request = Request;
            Screen.Name = screenName;
            Screen.PrefabPaths.Add(trigger.GetTutorialViewPath());
            // Assigning a new signal means this listener is the only one attached to it.
            Screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            Screen.PrefabInstantiatedSignal.AddListener((path, instance) =>
            {
                // AddOnce: the pop and the dispatch run on the first dismissal only.
                instance.GetComponent<TutorialScrimView>().DismissedSignal.AddOnce(() =>
                {
                    ScreenLoader.PopScreenByName(screenName);
                    request.OnTutorialDismissed.Dispatch();
                });
            });
            ScreenLoader.OverlayScreenAsync(Screen);
            TutorialOverlayedSignal.Dispatch();
        }
    }
}
