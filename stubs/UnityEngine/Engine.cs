// Host API (not part of Unity): drives the stand-in engine — scenes, prefab templates, frames, key presses, reset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        // Raised at the start of Reset so other stand-ins can clear their statics.
        public static event Action Resetting;

        // Destroys everything (no messages) and returns the engine to its starting state.
        public static void Reset()
        {
            Action handlers = Resetting;
            if (handlers != null) handlers();
            Coroutines.Reset();
            Lifecycle.Reset();
            Scenes.Reset();
            Time.Reset();
            Input.Reset();
        }

        // Build index = registration order (0, 1, 2, ...).
        public static void RegisterScene(string name, Action build)
        {
            Scenes.Registered.Add(new SceneEntry { Name = name, BuildIndex = Scenes.Registered.Count, Build = build });
        }

        // Loads the scene with build index 0 at once (Single): its objects get Awake/OnEnable now, Start on the next frame.
        public static void LoadFirstScene()
        {
            SceneEntry e = Scenes.Find(0);
            if (e == null) throw new InvalidOperationException("No scene registered");
            Scenes.LoadNow(e, SceneManagement.LoadSceneMode.Single);
        }

        // An asset template outside any scene: it and everything under it never get messages.
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go._isAsset = true;
            return go;
        }

        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            Scenes.Step();
            Lifecycle.RunStarts();
            Lifecycle.RunUpdates(false);
            Coroutines.RunWaiting();
            Lifecycle.RunUpdates(true);
            Coroutines.RunEndOfFrame();
            Lifecycle.RunDestroyQueue();
            Input.EndFrame();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        // As many frames as cover that much game time.
        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.FrameLength - 1e-3);
            RunFrames(frames);
        }

        // Input.GetKeyDown(key) and Input.anyKeyDown are true during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // All live (not destroyed) non-asset GameObjects, in creation order.
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return Lifecycle.LiveSceneObjects(); }
        }
    }
}
