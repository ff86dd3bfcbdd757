// Stand-in for StrangeIoC strange.extensions.context.api.IContext: a context's startup, removal and view registration.
namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();

        void Launch();

        void OnRemove();

        void AddView(object view);

        void RemoveView(object view);
    }
}
