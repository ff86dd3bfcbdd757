// Stand-in for StrangeIoC strange.extensions.context.impl.Context: the startup order of a context and the first context of the app.
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class Context : IContext
    {
        private readonly ContextStartupFlags startupFlags;

        public Context()
        {
        }

        public Context(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC)
        {
        }

        public Context(MonoBehaviour view, bool autoStartup)
            : this(view, autoStartup ? ContextStartupFlags.AUTOMATIC : ContextStartupFlags.MANUAL_MAPPING)
        {
        }

        public Context(MonoBehaviour view, ContextStartupFlags flags)
        {
            // A later context is not added to the first one here, whereas StrangeIoC calls
            // firstContext.AddContext for it.
            if (firstContext == null || firstContext.contextView == null)
            {
                firstContext = this;
            }
            contextView = view == null ? null : view.gameObject;
            startupFlags = flags;
            addCoreComponents();
            if ((flags & ContextStartupFlags.MANUAL_MAPPING) == 0)
            {
                Start();
            }
        }

        public static Context firstContext { get; set; }

        public GameObject contextView { get; set; }

        public virtual IContext Start()
        {
            instantiateCoreComponents();
            mapBindings();
            postBindings();
            if ((startupFlags & ContextStartupFlags.MANUAL_LAUNCH) == 0)
            {
                Launch();
            }
            return this;
        }

        public virtual void Launch()
        {
        }

        public virtual void OnRemove()
        {
        }

        public virtual void AddView(object view)
        {
        }

        public virtual void RemoveView(object view)
        {
        }

        protected virtual void addCoreComponents()
        {
        }

        protected virtual void instantiateCoreComponents()
        {
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
        }
    }
}
