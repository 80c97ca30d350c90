// Stand-in for Unity's UnityEngine.Input (engine): key presses queued by Engine.PressKey last one frame; no touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }

        public static bool anyKeyDown
        {
            get { return s_down.Count > 0; }
        }

        /// <summary>
        /// This stub always gives 0. Unity reports the number of current touches.
        /// </summary>
        public static int touchCount
        {
            get { return 0; }
        }

        internal static void Press(KeyCode key)
        {
            s_pending.Add(key);
        }

        internal static void BeginFrame()
        {
            s_down.Clear();
            s_down.UnionWith(s_pending);
            s_pending.Clear();
        }

        internal static void EndFrame()
        {
            s_down.Clear();
        }

        internal static void Reset()
        {
            s_pending.Clear();
            s_down.Clear();
        }
    }
}
