// Stand-in for StrangeIoC strange.extensions.injector.impl.Injector: constructor, [Inject] member and [PostConstruct] injection by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class Injector : IInjector
    {
        /// <summary>
        /// NonPublic is included, so a private field or property marked [Inject] is filled here;
        /// StrangeIoC's reflector looks only at public members.
        /// </summary>
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 200;
        private static readonly Dictionary<Type, Plan> Plans = new Dictionary<Type, Plan>();
        private int depth;

        public Injector(IInjectionBinder binder)
        {
            this.binder = binder;
        }

        public IInjectionBinder binder { get; set; }

        public object Instantiate(Type type)
        {
            return Instantiate(type, null);
        }

        internal object Instantiate(Type type, InjectionBinding singleton)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw new InjectionException("Cannot instantiate " + type.FullName + ": it is abstract or an interface; bind it To<> a concrete type.");
            }
            if (++depth > MaxDepth)
            {
                depth = 0;
                throw new InjectionException("Circular dependency while instantiating " + type.FullName + ".");
            }
            try
            {
                Plan plan = GetPlan(type);
                object instance;
                if (plan.Constructor == null)
                {
                    instance = Activator.CreateInstance(type, true);
                }
                else
                {
                    ParameterInfo[] parameters = plan.Constructor.GetParameters();
                    object[] args = new object[parameters.Length];
                    for (int i = 0; i < args.Length; i++)
                    {
                        args[i] = Resolve(parameters[i].ParameterType, null, type, parameters[i].Name);
                    }
                    instance = Invoke(() => plan.Constructor.Invoke(args));
                }
                if (singleton != null)
                {
                    singleton.Value = instance;
                    singleton.HasValue = true;
                    singleton.InjectValue = false;
                }
                return Inject(instance);
            }
            finally
            {
                depth--;
            }
        }

        public object Inject(object target)
        {
            if (target == null)
            {
                return null;
            }
            Plan plan = GetPlan(target.GetType());
            foreach (InjectPoint point in plan.Points)
            {
                object value = Resolve(point.Type, point.Name, target.GetType(), point.Member.Name);
                if (point.Member is PropertyInfo property)
                {
                    Invoke(() => { property.SetValue(target, value); return null; });
                }
                else
                {
                    ((FieldInfo)point.Member).SetValue(target, value);
                }
            }
            foreach (MethodInfo method in plan.PostConstructs)
            {
                Invoke(() => method.Invoke(target, null));
            }
            return target;
        }

        private object Resolve(Type type, object name, Type owner, string member)
        {
            try
            {
                return binder.GetInstance(type, name);
            }
            catch (InjectionException e)
            {
                throw new InjectionException(e.Message + " (needed by " + owner.FullName + "." + member + ")");
            }
        }

        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static Plan GetPlan(Type type)
        {
            lock (Plans)
            {
                if (!Plans.TryGetValue(type, out Plan plan))
                {
                    plan = new Plan(type);
                    Plans[type] = plan;
                }
                return plan;
            }
        }

        private sealed class InjectPoint
        {
            public MemberInfo Member;
            public Type Type;
            public object Name;
        }

        private sealed class Plan
        {
            public readonly ConstructorInfo Constructor;
            public readonly List<InjectPoint> Points = new List<InjectPoint>();
            public readonly List<MethodInfo> PostConstructs = new List<MethodInfo>();

            public Plan(Type type)
            {
                ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public);
                Constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(Construct), true))
                    ?? constructors.OrderBy(c => c.GetParameters().Length).FirstOrDefault();
                List<Type> chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    chain.Insert(0, t);
                }
                foreach (Type t in chain)
                {
                    foreach (PropertyInfo p in t.GetProperties(Declared))
                    {
                        Add(p, p.PropertyType);
                    }
                    foreach (FieldInfo f in t.GetFields(Declared))
                    {
                        Add(f, f.FieldType);
                    }
                    PostConstructs.AddRange(t.GetMethods(Declared).Where(m => m.IsDefined(typeof(PostConstruct), true)
                        && m.GetParameters().Length == 0 && m.GetBaseDefinition().DeclaringType == m.DeclaringType));
                }
            }

            private void Add(MemberInfo member, Type type)
            {
                Inject attribute = (Inject)member.GetCustomAttributes(typeof(Inject), true).FirstOrDefault();
                if (attribute != null)
                {
                    Points.Add(new InjectPoint { Member = member, Type = type, Name = attribute.name });
                }
            }
        }
    }
}
