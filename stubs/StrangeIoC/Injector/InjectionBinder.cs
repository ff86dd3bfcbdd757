// Stand-in for StrangeIoC strange.extensions.injector.impl.InjectionBinder (with its cross-context fallback): holds bindings and resolves instances.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<Type, List<InjectionBinding>> bindings = new Dictionary<Type, List<InjectionBinding>>();

        public InjectionBinder()
        {
            injector = new Injector(this);
        }

        public IInjector injector { get; set; }

        public InjectionBinder CrossContextBinder { get; set; }

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type key)
        {
            return new InjectionBinding(this).Bind(key);
        }

        internal void Register(Type key, InjectionBinding binding)
        {
            if (!bindings.TryGetValue(key, out List<InjectionBinding> list))
            {
                list = new List<InjectionBinding>();
                bindings[key] = list;
            }
            list.Add(binding);
        }

        internal void MoveToCrossContext(InjectionBinding binding)
        {
            if (CrossContextBinder == null || binding.Owner != this)
            {
                return;
            }
            Unbind(binding);
            binding.Owner = CrossContextBinder;
            foreach (Type key in binding.keys)
            {
                CrossContextBinder.Register(key, binding);
            }
        }

        public IInjectionBinding GetBinding<T>()
        {
            return GetBinding(typeof(T), null);
        }

        public IInjectionBinding GetBinding<T>(object name)
        {
            return GetBinding(typeof(T), name);
        }

        public IInjectionBinding GetBinding(Type key, object name)
        {
            if (bindings.TryGetValue(key, out List<InjectionBinding> list))
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (Equals(list[i].name, name))
                    {
                        return list[i];
                    }
                }
            }
            return CrossContextBinder?.GetBinding(key, name);
        }

        public void Unbind<T>()
        {
            Unbind(typeof(T), null);
        }

        public void Unbind<T>(object name)
        {
            Unbind(typeof(T), name);
        }

        public void Unbind(Type key, object name = null)
        {
            if (bindings.TryGetValue(key, out List<InjectionBinding> list))
            {
                list.RemoveAll(b => Equals(b.name, name));
            }
        }

        public void Unbind(IInjectionBinding binding)
        {
            foreach (Type key in binding.keys)
            {
                if (bindings.TryGetValue(key, out List<InjectionBinding> list))
                {
                    list.Remove((InjectionBinding)binding);
                }
            }
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public T GetInstance<T>(object name)
        {
            return (T)GetInstance(typeof(T), name);
        }

        public object GetInstance(Type key)
        {
            return GetInstance(key, null);
        }

        public object GetInstance(Type key, object name)
        {
            InjectionBinding binding = (InjectionBinding)GetBinding(key, name);
            if (binding == null)
            {
                throw new InjectionException("No injection binding for " + key.FullName + (name == null ? "" : " named " + name)
                    + ": bind it in the injection binder before it is requested.");
            }
            if (binding.HasValue)
            {
                if (binding.InjectValue)
                {
                    binding.InjectValue = false;
                    injector.Inject(binding.Value);
                }
                return binding.Value;
            }
            Type type = binding.Concrete ?? key;
            if (binding.IsSingleton && injector is Injector own)
            {
                return own.Instantiate(type, binding);
            }
            object instance = injector.Instantiate(type);
            if (binding.IsSingleton)
            {
                binding.ToValue(instance).ToInject(false);
            }
            return instance;
        }
    }
}
