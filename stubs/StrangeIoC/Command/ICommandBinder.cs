// Stand-in for StrangeIoC strange.extensions.command.api.ICommandBinder: maps triggers to commands and runs them.
namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();

        ICommandBinding Bind(object key);

        void Unbind<T>();

        void Unbind(object key);

        void ReactTo(object key, object data);
    }
}
