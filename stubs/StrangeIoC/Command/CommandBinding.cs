// Stand-in for StrangeIoC strange.extensions.command.impl.CommandBinding: an ordered list of command types, in sequence or not, once or not.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;

namespace strange.extensions.command.impl
{
    public class CommandBinding : ICommandBinding
    {
        public CommandBinding(object key)
        {
            this.key = key;
        }

        public object key { get; }

        public List<Type> commands { get; } = new List<Type>();

        public bool isSequence { get; private set; }

        public bool isOneOff { get; private set; }

        public ICommandBinding To<T>()
        {
            return To(typeof(T));
        }

        public ICommandBinding To(Type command)
        {
            commands.Add(command);
            return this;
        }

        public ICommandBinding InSequence()
        {
            isSequence = true;
            return this;
        }

        public ICommandBinding Once()
        {
            isOneOff = true;
            return this;
        }
    }
}
