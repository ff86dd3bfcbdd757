// Stand-in for the UnityThreading package's UnityThreadHelper: creates worker threads.
using System;
using UnityThreading;

public static class UnityThreadHelper
{
    public static ActionThread CreateThread(Action<ActionThread> action, bool autoStartThread, string threadName)
    {
        return new ActionThread(action, autoStartThread, threadName);
    }
}
