/*
 * Makes a message view by instantiating the message prefab under the context view, giving it its
 * view type and translated text, and forwarding its taps to the match's ScreenTappedSignal. A
 * dismisser built from the dismiss config is then started with the view's Hide as its callback, so
 * the view's own minimum show time still applies after dismissal.
 */
using BravoNor.Core.Data;
using BravoNor.Utilities;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Creates tutorial message views on the board with their localized text, and starts the
    /// dismisser their config names; a dismissed view hides itself.
    /// </summary>
    public class FTUEMessageViewFactory
    {
        public const string MESSAGE_PREFAB_PATH = "Prefabs/UI/Game/FTUEMessage";

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public GameEventDismisserFactory DismisserFactory { private get; set; }

        [Inject]
        public ScreenTappedSignal ScreenTappedSignal { private get; set; }

        public FTUEMessageView CreateView(MessageViewType type, string textKey, GameEventDismissConfig dismissConfig)
        {
            // This overload discards the dismisser; callers that need it use the out version.
            GameEventDismisser dismisser;
            return CreateView(type, textKey, dismissConfig, out dismisser);
        }

        public FTUEMessageView CreateView(MessageViewType type, string textKey, GameEventDismissConfig dismissConfig, out GameEventDismisser dismisser)
        {
            var view = ResourceInstantiator.InstantiatePrefab<FTUEMessageViewComponent>(MESSAGE_PREFAB_PATH, ContextView);
            view.ViewType = type;
            view.SetText(LocalizationMapper.TranslateString(textKey));
            // Taps on the bubble are re-dispatched as screen taps, so listeners of that shared
            // signal hear them too.
            view.TappedSignal.AddListener(ScreenTappedSignal.Dispatch);
            dismisser = DismisserFactory.CreateDismisser(dismissConfig);
            dismisser.Start(view.Hide);
            return view;
        }
    }
}
