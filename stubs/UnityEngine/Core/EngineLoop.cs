// Part of the engine stand-in, not engine API: the player loop the host calls once a frame, and the scene's object lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> Scene = new List<GameObject>();
        private static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Queue<Action> MainThreadActions = new Queue<Action>();

        public static float FrameStep { get; set; } = 1f / 30f;

        public static bool QuitRequested { get; internal set; }

        public static void Configure(string assetsPath, string persistentDataPath)
        {
            Application.dataPath = Path.GetFullPath(assetsPath);
            Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
            Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
            Application.temporaryCachePath = Path.Combine(Application.persistentDataPath, "Cache");
            Directory.CreateDirectory(Application.temporaryCachePath);
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// A frame here advances time by the fixed FrameStep and sends no FixedUpdate or OnGUI,
        /// whereas Unity's player loop calls both.
        /// </summary>
        public static void RunFrame()
        {
            Time.Advance(FrameStep);
            RunMainThreadActions();
            foreach (Behaviour b in Behaviours.ToList())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Lifecycle.Call(b, "Start");
                }
            }
            Send("Update");
            ResumeCoroutines(false);
            UpdateAnimators();
            Send("LateUpdate");
            ResumeCoroutines(true);
            DestroyDue();
        }

        public static void Reset()
        {
            foreach (GameObject root in SceneObjects().Where(g => ReferenceEquals(g.transform.parent, null)))
            {
                Lifecycle.DestroyNow(root);
            }
            Coroutines.Clear();
            PendingDestroys.Clear();
            lock (MainThreadActions)
            {
                MainThreadActions.Clear();
            }
            QuitRequested = false;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                RunFrame();
            }
        }

        public static void Broadcast(string message, object argument = null)
        {
            foreach (Behaviour b in Behaviours.ToList())
            {
                if (Object.IsAlive(b))
                {
                    Lifecycle.Call(b, message, argument);
                }
            }
        }

        public static void RunOnMainThread(Action action)
        {
            lock (MainThreadActions)
            {
                MainThreadActions.Enqueue(action);
            }
        }

        private static void RunMainThreadActions()
        {
            while (true)
            {
                Action action;
                lock (MainThreadActions)
                {
                    if (MainThreadActions.Count == 0)
                    {
                        return;
                    }
                    action = MainThreadActions.Dequeue();
                }
                action();
            }
        }

        private static void Send(string message)
        {
            foreach (Behaviour b in Behaviours.ToList())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Lifecycle.Call(b, message);
                }
            }
        }

        private static void UpdateAnimators()
        {
            foreach (Animator animator in Behaviours.OfType<Animator>().ToList())
            {
                if (animator.isActiveAndEnabled)
                {
                    animator.Update(Time.deltaTime);
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToList())
            {
                if (c.Ready(endOfFrame))
                {
                    c.Advance();
                }
            }
            Coroutines.RemoveAll(c => c.done);
        }

        private static void DestroyDue()
        {
            List<KeyValuePair<Object, float>> due = PendingDestroys.Where(p => p.Value <= Time.time).ToList();
            PendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> pending in due)
            {
                Lifecycle.DestroyNow(pending.Key);
            }
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            PendingDestroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void Register(GameObject go)
        {
            Scene.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            Scene.Remove(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return Scene.Where(Object.IsAlive).ToList();
        }

        internal static void AddBehaviour(Behaviour b)
        {
            Behaviours.Add(b);
        }

        internal static void RemoveBehaviour(Behaviour b)
        {
            Behaviours.Remove(b);
        }

        internal static void AddCoroutine(Coroutine c)
        {
            Coroutines.Add(c);
        }

        internal static void UnloadScene()
        {
            foreach (GameObject root in SceneObjects().Where(g => ReferenceEquals(g.transform.parent, null) && !g.keptOnLoad))
            {
                Lifecycle.DestroyNow(root);
            }
        }
    }
}
