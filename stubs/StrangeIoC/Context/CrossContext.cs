// Stand-in for StrangeIoC strange.extensions.context.impl.CrossContext: a context whose injection binder shares cross-context bindings with the first context.
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class CrossContext : Context
    {
        public CrossContext()
        {
        }

        public CrossContext(MonoBehaviour view) : base(view)
        {
        }

        public CrossContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        public CrossContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        public IInjectionBinder injectionBinder { get; set; }

        /// <summary>
        /// This stub binds no cross-context event dispatcher, unlike StrangeIoC's CrossContext.
        /// </summary>
        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            InjectionBinder shared = firstContext != this && firstContext is CrossContext first && first.injectionBinder is InjectionBinder firstBinder
                ? firstBinder.CrossContextBinder
                : null;
            injectionBinder = new InjectionBinder { CrossContextBinder = shared ?? new InjectionBinder() };
        }
    }
}
