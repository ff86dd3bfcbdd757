// Part of the engine stand-in: calls the lifecycle messages (Awake, OnEnable, Start, OnDestroy, ...) found by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            lock (Methods)
            {
                if (!Methods.TryGetValue((type, name), out MethodInfo method))
                {
                    // The engine's own components (an Animator, a Canvas) get no script messages.
                    bool builtIn = typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type);
                    for (Type t = builtIn ? null : type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        method = t.GetMethods(Declared).Where(m => m.Name == name && m.GetParameters().Length <= 1)
                            .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                    }
                    Methods[(type, name)] = method;
                }
                return method;
            }
        }

        internal static object Invoke(object target, string name, object argument)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
            {
                return null;
            }
            object[] args = method.GetParameters().Length == 1 ? new[] { argument } : new object[0];
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool Call(object target, string name, object argument = null)
        {
            if (Find(target.GetType(), name) == null)
            {
                return false;
            }
            object result = Invoke(target, name, argument);
            // Any message that returns an IEnumerator is started as a coroutine here, Update
            // included, whereas Unity does not allow Update to be a coroutine and logs an error.
            if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb && mb.gameObject != null && mb.gameObject.activeInHierarchy)
            {
                mb.StartCoroutine(routine);
            }
            return true;
        }

        internal static void Awaken(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                EngineLoop.AddBehaviour(behaviour);
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.onEnableCalled && Object.IsAlive(behaviour) && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.onEnableCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Awaken(IEnumerable<Behaviour> behaviours)
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (Object.IsAlive(b) && b.gameObject.activeInHierarchy)
                {
                    Awaken(b);
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour, bool enabled)
        {
            if (enabled)
            {
                Awaken(behaviour);
            }
            else
            {
                Disable(behaviour);
            }
        }

        private static void Disable(Behaviour behaviour)
        {
            if (behaviour.onEnableCalled)
            {
                behaviour.onEnableCalled = false;
                Call(behaviour, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject root, bool nowActive)
        {
            List<Behaviour> behaviours = Behaviours(root).ToList();
            if (nowActive)
            {
                Awaken(behaviours);
                return;
            }
            foreach (Behaviour b in behaviours)
            {
                Disable(b);
                (b as MonoBehaviour)?.StopAllCoroutines();
            }
        }

        private static IEnumerable<Behaviour> Behaviours(GameObject root)
        {
            foreach (Behaviour b in root.components.OfType<Behaviour>().ToList())
            {
                yield return b;
            }
            foreach (Transform child in root.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    foreach (Behaviour b in Behaviours(child.gameObject))
                    {
                        yield return b;
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.Skip(1).Reverse().ToList())
                {
                    DestroyNow(c);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                EngineLoop.Unregister(go);
                return;
            }
            if (obj is Transform)
            {
                DestroyNow(((Transform)obj).gameObject);
                return;
            }
            if (obj is Behaviour b)
            {
                Disable(b);
                (b as MonoBehaviour)?.StopAllCoroutines();
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                EngineLoop.RemoveBehaviour(b);
            }
            obj.destroyed = true;
            (obj as Component)?.gameObject?.RemoveComponent((Component)obj);
        }
    }
}
