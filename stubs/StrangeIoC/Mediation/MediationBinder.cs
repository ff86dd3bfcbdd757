// Stand-in for StrangeIoC strange.extensions.mediation.impl.MediationBinder: injects a registered view, adds and injects its mediators, removes them with it.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace strange.extensions.mediation.impl
{
    public class MediationBinder : IMediationBinder
    {
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
        private readonly Dictionary<View, List<Mediator>> mediators = new Dictionary<View, List<Mediator>>();

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public IMediationBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IMediationBinding Bind(Type viewType)
        {
            MediationBinding binding = new MediationBinding();
            bindings[viewType] = binding;
            return binding;
        }

        public void Unbind<T>()
        {
            Unbind(typeof(T));
        }

        public void Unbind(Type viewType)
        {
            bindings.Remove(viewType);
        }

        public void Mediate(View view)
        {
            // Injects only this view; StrangeIoC's binder also injects and mediates the View
            // components beneath it here.
            injectionBinder.injector.Inject(view);
            if (!bindings.TryGetValue(view.GetType(), out MediationBinding binding))
            {
                return;
            }
            List<Mediator> list = new List<Mediator>();
            mediators[view] = list;
            foreach (Type mediatorType in binding.mediators)
            {
                Mediator mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
                list.Add(mediator);
                mediator.PreRegister();
                IInjectionBinding viewBinding = injectionBinder.Bind(view.GetType()).ToValue(view).ToInject(false);
                try
                {
                    injectionBinder.injector.Inject(mediator);
                }
                finally
                {
                    injectionBinder.Unbind(viewBinding);
                }
                mediator.OnRegister();
            }
        }

        public void Unmediate(View view)
        {
            if (!mediators.TryGetValue(view, out List<Mediator> list))
            {
                return;
            }
            mediators.Remove(view);
            foreach (Mediator mediator in list)
            {
                mediator.OnRemove();
                if (mediator != null)
                {
                    UnityEngine.Object.Destroy(mediator);
                }
            }
        }
    }
}
