// Stand-in for StrangeIoC strange.extensions.context.impl.ContextView: the component at the root of a context's objects; destroying it removes the context.
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy()
        {
            if (context == null)
            {
                return;
            }
            context.OnRemove();
            if (Context.firstContext == context)
            {
                Context.firstContext = null;
            }
        }
    }
}
