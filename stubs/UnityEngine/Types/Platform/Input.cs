// Stand-in for UnityEngine.Input: no touches or keys unless the stand-in's SetTouches/SetKey say so.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Touch[] Touches = new Touch[0];
        private static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> DownFrames = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> UpFrames = new Dictionary<KeyCode, int>();

        public static Touch[] touches => (Touch[])Touches.Clone();
        public static int touchCount => Touches.Length;

        public static bool GetKey(KeyCode key) => HeldKeys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => DownFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => UpFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;

        public static void SetTouches(params Touch[] touches)
        {
            Touches = touches ?? new Touch[0];
        }

        // The engine reads input as a frame starts: a key set between frames goes down or up in the next frame.
        public static void SetKey(KeyCode key, bool held)
        {
            if (held && HeldKeys.Add(key))
            {
                DownFrames[key] = Time.frameCount + 1;
            }
            else if (!held && HeldKeys.Remove(key))
            {
                UpFrames[key] = Time.frameCount + 1;
            }
        }
    }
}
