// Stand-in for StrangeIoC strange.extensions.injector.impl.InjectionBinding: keys, name, and a concrete type, singleton or value.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        private readonly List<Type> keyList = new List<Type>();

        public InjectionBinding(InjectionBinder owner)
        {
            Owner = owner;
        }

        internal InjectionBinder Owner { get; set; }

        internal Type Concrete { get; private set; }

        internal bool IsSingleton { get; private set; }

        internal bool HasValue { get; set; }

        internal object Value { get; set; }

        internal bool InjectValue { get; set; } = true;

        public IList<Type> keys
        {
            get { return keyList; }
        }

        public object name { get; private set; }

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type key)
        {
            if (!keyList.Contains(key))
            {
                keyList.Add(key);
                Owner.Register(key, this);
            }
            return this;
        }

        public IInjectionBinding To<T>()
        {
            return To(typeof(T));
        }

        public IInjectionBinding To(Type type)
        {
            Concrete = type;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            IsSingleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object value)
        {
            Value = value;
            HasValue = true;
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            this.name = name;
            return this;
        }

        public IInjectionBinding ToInject(bool value)
        {
            InjectValue = value;
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            Owner.MoveToCrossContext(this);
            return this;
        }
    }
}
