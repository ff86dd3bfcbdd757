// Stand-in for UnityThreading.ActionThread: runs one action on a background thread.
using System;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
    public sealed class ActionThread
    {
        private readonly Action<ActionThread> Action;
        private readonly Thread Thread;

        public ActionThread(Action<ActionThread> action, bool autoStartThread, string threadName)
        {
            Action = action;
            Thread = new Thread(Run) { IsBackground = true, Name = threadName };
            if (autoStartThread)
            {
                Start();
            }
        }

        public bool IsAlive
        {
            get { return Thread.IsAlive; }
        }

        public void Start()
        {
            Thread.Start();
        }

        private void Run()
        {
            try
            {
                Action(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
