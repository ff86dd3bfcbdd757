// Stand-in for StrangeIoC strange.extensions.context.api.ContextKeys: the names of the bindings every context makes.
namespace strange.extensions.context.api
{
    public enum ContextKeys
    {
        CONTEXT,
        CONTEXT_VIEW
    }
}
