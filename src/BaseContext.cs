/*
 * Base for StrangeIoC contexts that start up through signals. It replaces the default command
 * binder with a SignalCommandBinder singleton, so commands bind to signals. Launch dispatches the
 * subclass's start signal and then ContextAddedSignal. OnRemove runs the base teardown and then
 * dispatches ContextRemovedSignal.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using BravoNor.Application;
using UnityEngine;

namespace BravoNor
{
    public abstract class BaseContext : MVCSContext
    {
        protected BaseContext() {}
        protected BaseContext(MonoBehaviour view, bool autoStartup)
            : base(view, autoStartup)
        {
        }

        protected abstract strange.extensions.signal.impl.Signal GetStartSignal();

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            // The binding that base.addCoreComponents made is removed first, so the rebind below
            // replaces it.
            injectionBinder.Unbind<ICommandBinder>();
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
        }

        public override void Launch()
        {
            strange.extensions.signal.impl.Signal signal = GetStartSignal();
            signal.Dispatch();

            injectionBinder.GetInstance<ContextAddedSignal>().Dispatch();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            injectionBinder.GetInstance<ContextRemovedSignal>().Dispatch();
        }
    }
}
