// Stand-in for StrangeIoC strange.extensions.context.impl.MVCSContext: a context with command and mediation binders and the standard bindings.
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
    /// <summary>
    /// Launch is not overridden, so launching dispatches no start event, unlike StrangeIoC's
    /// MVCSContext, which dispatches ContextEvent.START.
    /// </summary>
    public class MVCSContext : CrossContext
    {
        private readonly List<View> pendingViews = new List<View>();
        private bool mapped;

        public MVCSContext()
        {
        }

        public MVCSContext(MonoBehaviour view) : base(view)
        {
        }

        public MVCSContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        public ICommandBinder commandBinder { get; set; }

        public IMediationBinder mediationBinder { get; set; }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder).ToInject(false);
            injectionBinder.Bind<IInjector>().ToValue(injectionBinder.injector).ToInject(false);
            injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT).ToInject(false);
            injectionBinder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW).ToInject(false);
            // StrangeIoC's MVCSContext binds ICommandBinder to EventCommandBinder; this stub binds
            // the plain CommandBinder, so nothing here routes events to commands.
            injectionBinder.Bind<ICommandBinder>().To<CommandBinder>().ToSingleton();
            injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
        }

        protected override void instantiateCoreComponents()
        {
            base.instantiateCoreComponents();
            commandBinder = injectionBinder.GetInstance<ICommandBinder>();
            mediationBinder = injectionBinder.GetInstance<IMediationBinder>();
        }

        protected override void postBindings()
        {
            base.postBindings();
            mapped = true;
            foreach (View view in pendingViews.ToArray())
            {
                AddView(view);
            }
            pendingViews.Clear();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            (commandBinder as CommandBinder)?.OnRemove();
        }

        public override void AddView(object view)
        {
            View added = view as View;
            if (added == null || added.registeredWithContext)
            {
                return;
            }
            if (!mapped)
            {
                if (!pendingViews.Contains(added))
                {
                    pendingViews.Add(added);
                }
                return;
            }
            View[] views = added.GetComponentsInChildren<View>(true);
            for (int i = views.Length - 1; i >= 0; i--)
            {
                if (!views[i].registeredWithContext)
                {
                    views[i].registeredWithContext = true;
                    views[i].RegisteredContext = this;
                    mediationBinder.Mediate(views[i]);
                }
            }
        }

        public override void RemoveView(object view)
        {
            pendingViews.Remove(view as View);
            if (view is View removed && mediationBinder != null)
            {
                mediationBinder.Unmediate(removed);
            }
        }
    }
}
