/*
 * Shared list of view-to-mediator pairings, applied to whatever mediation binder the caller passes
 * in. Each Bind pairs a view type with the mediator Strange attaches when that view registers with
 * the context. As a result, a view listed here gets its mediator in any context that calls
 * AddCommonBindings. The method holds no state of its own.
 */
using BravoNor.Utilities;
using strange.extensions.mediation.api;

namespace BravoNor.Application
{
    public class CommonMediationBindings
    {
        public static void AddCommonBindings(IMediationBinder binder)
        {
            binder.Bind<LocalizedTextSetter>().To<LocalizedTextSetterMediator>();
            binder.Bind<HeroSelect.CardColorDescriptionScreenView>().To<HeroSelect.CardColorDescriptionScreenViewMediator>();
            binder.Bind<HeroSelect.HeroDescriptionScreenView>().To<HeroSelect.HeroDescriptionScreenViewMediator>();
            binder.Bind<VersusScreen.VersusScreenView>().To<VersusScreen.VersusScreenViewMediator>();
            binder.Bind<LandingScreen.DismissableTextBubbleView>().To<LandingScreen.DismissableTextBubbleViewMediator>();
            // The Common, UI and CardInspection views are general widgets; a context that skips
            // this call leaves them without mediators, so nothing a mediator would wire up happens
            // for them.
            binder.Bind<Common.GenericMessageBoxView>().To<Common.GenericMessageBoxViewMediator>();
            binder.Bind<Common.GenericYesNoMessageBoxView>().To<Common.GenericYesNoMessageBoxViewMediator>();
            binder.Bind<CardInspection.CardInspectionPanelView>().To<CardInspection.CardInspectionPanelViewMediator>();
            binder.Bind<CardInspection.CardInspectionOverlayView>().To<CardInspection.CardInspectionOverlayViewMediator>();
            binder.Bind<CardInspection.HeroInspectionPanelView>().To<CardInspection.HeroInspectionPanelViewMediator>();
            binder.Bind<Common.GenericErrorMessageBoxView>().To<Common.GenericErrorMessageBoxViewMediator>();
            binder.Bind<Common.ScreenInputBlockerView>().To<Common.ScreenInputBlockerViewMediator>();
            binder.Bind<UI.SnapScrollerView>().To<UI.SnapScrollerViewMediator>();
            binder.Bind<UI.FaderView>().To<UI.FaderViewMediator>();
            binder.Bind<UI.TaggedTextView>().To<UI.TaggedTextViewMediator>();
            binder.Bind<Common.ShakeScreenNotifier>().To<Common.ShakeScreenNotifierMediator>();
            binder.Bind<PVP.PvpProfileInstantiatingView>().To<PVP.PvpProfileInstantiatingMediator>();
        }
    }
}
