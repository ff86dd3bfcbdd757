// Stand-in for StrangeIoC strange.extensions.command.impl.SignalCommandBinder: signals trigger commands, their values injected by type.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.signal.api;

namespace strange.extensions.command.impl
{
    public class SignalCommandBinder : CommandBinder
    {
        private readonly Dictionary<IBaseSignal, object> keysBySignal = new Dictionary<IBaseSignal, object>();
        private readonly Dictionary<object, List<Type>> valueTypes = new Dictionary<object, List<Type>>();

        public override ICommandBinding Bind(object key)
        {
            IBaseSignal signal = key as IBaseSignal;
            if (key is Type type && typeof(IBaseSignal).IsAssignableFrom(type))
            {
                if (injectionBinder.GetBinding(type, null) == null)
                {
                    injectionBinder.Bind(type).ToSingleton();
                }
                signal = (IBaseSignal)injectionBinder.GetInstance(type);
            }
            if (signal != null)
            {
                keysBySignal[signal] = key;
                valueTypes[key] = signal.GetTypes();
                signal.AddListener(OnSignal);
            }
            return base.Bind(key);
        }

        public override void Unbind(object key)
        {
            foreach (KeyValuePair<IBaseSignal, object> pair in new List<KeyValuePair<IBaseSignal, object>>(keysBySignal))
            {
                if (Equals(pair.Value, key))
                {
                    pair.Key.RemoveListener(OnSignal);
                    keysBySignal.Remove(pair.Key);
                }
            }
            base.Unbind(key);
        }

        protected override Command CreateCommand(Type type, object key, object data)
        {
            object[] values = data as object[] ?? new object[0];
            List<IInjectionBinding> temporary = new List<IInjectionBinding>();
            List<Type> types = valueTypes.TryGetValue(key, out List<Type> found) ? found : new List<Type>();
            for (int i = 0; i < types.Count && i < values.Length; i++)
            {
                // A second signal value of a type already bound is skipped, so only the first
                // value of that type is injected; StrangeIoC throws a SignalException
                // (COMMAND_VALUE_CONFLICT) instead.
                if (!temporary.Exists(b => b.keys.Contains(types[i])))
                {
                    temporary.Add(injectionBinder.Bind(types[i]).ToValue(values[i]).ToInject(false));
                }
            }
            try
            {
                return base.CreateCommand(type, key, data);
            }
            finally
            {
                temporary.ForEach(injectionBinder.Unbind);
            }
        }

        private void OnSignal(IBaseSignal signal, object[] values)
        {
            if (keysBySignal.TryGetValue(signal, out object key))
            {
                ReactTo(key, values);
            }
        }
    }
}
