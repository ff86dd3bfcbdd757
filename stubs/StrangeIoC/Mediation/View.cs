// Stand-in for StrangeIoC strange.extensions.mediation.impl.View: a component that registers on Awake with the context of a ContextView among its parents, else on Start with the first context, and leaves it on OnDestroy.
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        public virtual bool autoRegisterWithContext { get; set; } = true;

        public bool requiresContext { get; set; } = true;

        public bool registeredWithContext { get; set; }

        internal IContext RegisteredContext { get; set; }

        protected virtual void Awake()
        {
            if (autoRegisterWithContext && !registeredWithContext)
            {
                BubbleToContext(false);
            }
        }

        protected virtual void Start()
        {
            if (autoRegisterWithContext && !registeredWithContext)
            {
                BubbleToContext(true);
            }
        }

        protected virtual void OnDestroy()
        {
            if (RegisteredContext != null)
            {
                RegisteredContext.RemoveView(this);
            }
        }

        private void BubbleToContext(bool finalTry)
        {
            IContext found = null;
            for (Transform t = transform; found == null && t != null; t = t.parent)
            {
                ContextView contextView = t.GetComponent<ContextView>();
                found = contextView != null ? contextView.context : null;
            }
            if (found == null && finalTry)
            {
                found = Context.firstContext;
            }
            if (found != null)
            {
                found.AddView(this);
            }
            else if (finalTry && requiresContext)
            {
                // StrangeIoC throws a MediationException when a view that requires a context finds
                // none; this stub only logs a warning.
                Debug.LogWarning("View " + GetType().FullName + " on " + name + " found no context to register with.");
            }
        }
    }
}
