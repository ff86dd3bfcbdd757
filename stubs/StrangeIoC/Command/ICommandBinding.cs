// Stand-in for StrangeIoC strange.extensions.command.api.ICommandBinding: the commands bound to one trigger and how they run.
using System;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        object key { get; }

        ICommandBinding To<T>();

        ICommandBinding To(Type command);

        ICommandBinding InSequence();

        ICommandBinding Once();
    }
}
