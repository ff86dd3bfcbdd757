// Stand-in for StrangeIoC strange.extensions.command.impl.CommandBinder: runs the commands bound to a key, in parallel or in sequence.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace strange.extensions.command.impl
{
    public class CommandBinder : ICommandBinder
    {
        private readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public ICommandBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public virtual ICommandBinding Bind(object key)
        {
            CommandBinding binding = new CommandBinding(key);
            bindings[key] = binding;
            return binding;
        }

        public void Unbind<T>()
        {
            Unbind(typeof(T));
        }

        public virtual void Unbind(object key)
        {
            bindings.Remove(key);
        }

        public virtual void ReactTo(object key, object data)
        {
            if (!bindings.TryGetValue(key, out CommandBinding binding))
            {
                return;
            }
            if (binding.isOneOff)
            {
                Unbind(key);
            }
            new Run(this, binding, data).Next();
        }

        public virtual void OnRemove()
        {
            foreach (object key in new List<object>(bindings.Keys))
            {
                Unbind(key);
            }
        }

        /// <summary>
        /// The key and data arguments are ignored, so the new command gets no data, unlike
        /// StrangeIoC, whose binder sets the command's data from the trigger.
        /// </summary>
        protected virtual Command CreateCommand(Type type, object key, object data)
        {
            return (Command)injectionBinder.injector.Instantiate(type);
        }

        internal sealed class Run
        {
            private readonly CommandBinder binder;
            private readonly List<Type> commands;
            private readonly bool sequence;
            private readonly object key;
            private readonly object data;
            private int index;
            private bool stopped;
            private bool waiting;

            public Run(CommandBinder binder, CommandBinding binding, object data)
            {
                this.binder = binder;
                commands = new List<Type>(binding.commands);
                sequence = binding.isSequence;
                key = binding.key;
                this.data = data;
            }

            internal void Next()
            {
                while (!stopped && index < commands.Count)
                {
                    Command command = binder.CreateCommand(commands[index++], key, data);
                    command.Run = this;
                    if (!command.ExecuteAndCheckDone() && sequence)
                    {
                        waiting = true;
                        return;
                    }
                }
            }

            internal void Stop()
            {
                stopped |= sequence;
            }

            internal void Finished(Command command)
            {
                if (waiting)
                {
                    waiting = false;
                    Next();
                }
            }
        }
    }
}
