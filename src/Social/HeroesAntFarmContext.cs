/*
 * Strange context that adds this game's bindings on top of AntFarmContext through its client
 * binding hooks. It registers two singletons and starts from the common mediation bindings. It
 * then maps the social views to game-specific mediators, replacing the toaster mediator. Two
 * deck-selection signals are bound to their commands.
 */
namespace BravoNor.Social
{
    using AntFarm;
    using DeckEditor.Selector;
    using Application;
    using strange.extensions.context.api;
    using UnityEngine;

    public class HeroesAntFarmContext : AntFarmContext
    {
        public HeroesAntFarmContext(MonoBehaviour view) : base(view)
        {

        }

        public HeroesAntFarmContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {

        }

        override protected void BindClientInjectorBindings()
        {
            // Singletons, so every injection in this context receives the same instance.
            this.injectionBinder.Bind<HeroesAntFarmDeckWidgetFactory>().ToSingleton();
            this.injectionBinder.Bind<HeroesChallengeMetadataParser>().ToSingleton();
        }

        protected override void BindClientMediatorBindings()
        {
            // Must come before the toaster lines below, so that they see the common mapping and
            // replace it.
            CommonMediationBindings.AddCommonBindings(this.mediationBinder);

            // Unbinding first makes HeroesToasterMediator the only mediator for ToasterView, not
            // one added beside another.
            this.mediationBinder.Unbind<ToasterView>();
            this.mediationBinder.Bind<ToasterView>().To<HeroesToasterMediator>();

            this.mediationBinder.Bind<HeroesFriendEntryView>().To<HeroesFriendEntryMediator>();
            this.mediationBinder.Bind<HeroesRemoveFriendView>().To<HeroesRemoveFriendMediator>();
            this.mediationBinder.Bind<HeroesChallengeMenuView>().To<HeroesChallengeMenuMediator>();
            this.mediationBinder.Bind<DeckSelectorContentView>().To<HeroesAntFarmDeckSelectorContentMediator>();
            this.mediationBinder.Bind<HeroesFriendsMenuControllerView>().To<HeroesFriendsMenuControllerMediator>();
            this.mediationBinder.Bind<HeroesFriendInvitationEntryView>().To<HeroesFriendInvitationEntryMediator>();
            this.mediationBinder.Bind<HeroesAddFriendView>().To<HeroesAddFriendMediator>();
            this.mediationBinder.Bind<HeroesNameEntryView>().To<HeroesNameEntryMediator>();
            this.mediationBinder.Bind<HeroesChatView>().To<HeroesChatMediator>();
            this.mediationBinder.Bind<ConfirmMinimizeAppView>().To<ConfirmMinimizeAppMediator>();

        }

        protected override void BindClientCommandBindings()
        {
            // Each dispatch of either signal runs a new instance of its command.
            this.commandBinder.Bind<InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal>().To<InitializeChallengeMenuDeckSelectionModelFromGlobalStateCommand>();
            this.commandBinder.Bind<CommitChallengeMenuDeckSelectionSignal>().To<CommitChallengeMenuDeckSelectionCommand>();
        }
    }
}
