// Stand-in for AntFarm.AntFarmContext, the social module's own StrangeIoC context: its services, screens and signals, with hooks for the game's bindings.
using System;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace AntFarm
{
    public class AntFarmContext : MVCSContext
    {
        public AntFarmContext(MonoBehaviour view) : base(view)
        {
        }

        public AntFarmContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        /// <summary>
        /// Signals bound to commands must run them, so the signal command binder replaces the plain
        /// one.
        /// </summary>
        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            injectionBinder.Unbind<ICommandBinder>();
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            foreach (Type type in typeof(AntFarmContext).Assembly.GetTypes())
            {
                if (type.Namespace == "AntFarm" && typeof(BaseSignal).IsAssignableFrom(type))
                {
                    injectionBinder.Bind(type).ToSingleton();
                }
            }
            injectionBinder.Bind<AntFarmSocialModule>().ToSingleton();
            injectionBinder.Bind<IScreenLoader>().To<AntFarmScreenLoader>().ToSingleton();
            injectionBinder.Bind<IResourceLoader>().To<AntFarmResourceLoader>().ToSingleton();
            injectionBinder.Bind<ChallengeManager>().ToSingleton();
            injectionBinder.Bind<PlayerNameValidatorService>().ToSingleton();
            injectionBinder.Bind<FacebookNameValidatorService>().ToSingleton();
            BindClientInjectorBindings();

            mediationBinder.Bind<ToasterView>().To<ToastViewMediator>();
            BindClientMediatorBindings();

            BindClientCommandBindings();
        }

        /// <summary>
        /// The module starts listening for the game's requests as soon as its context is up.
        /// </summary>
        public override void Launch()
        {
            injectionBinder.GetInstance<AntFarmSocialModule>();
        }

        protected virtual void BindClientInjectorBindings()
        {
        }

        protected virtual void BindClientMediatorBindings()
        {
        }

        protected virtual void BindClientCommandBindings()
        {
        }
    }
}
