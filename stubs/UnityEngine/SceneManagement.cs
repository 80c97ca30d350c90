// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and UnityEngine.AsyncOperation: scenes are registered builders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal SceneEntry _entry;
        internal SceneManagement.LoadSceneMode _mode;
        internal int _steps;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        internal AsyncOperation()
        {
        }
    }

    // A scene the host registered: its name, build index and builder.
    internal sealed class SceneEntry
    {
        internal string Name;
        internal int BuildIndex;
        internal Action Build;
    }

    // A loaded scene instance.
    internal sealed class SceneRecord
    {
        internal string Name;
        internal int BuildIndex;
    }

    // Scene registry, loading and the pending asynchronous loads.
    internal static class Scenes
    {
        internal static readonly List<SceneEntry> Registered = new List<SceneEntry>();
        internal static readonly List<AsyncOperation> Pending = new List<AsyncOperation>();
        internal static SceneRecord Active = NewUntitled();

        private static SceneRecord NewUntitled()
        {
            return new SceneRecord { Name = "", BuildIndex = -1 };
        }

        internal static void Reset()
        {
            Registered.Clear();
            Pending.Clear();
            Active = NewUntitled();
        }

        internal static SceneEntry Find(string name)
        {
            foreach (SceneEntry e in Registered)
            {
                if (e.Name == name) return e;
            }
            return null;
        }

        internal static SceneEntry Find(int index)
        {
            return index >= 0 && index < Registered.Count ? Registered[index] : null;
        }

        internal static AsyncOperation Queue(SceneEntry entry, SceneManagement.LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { _entry = entry, _mode = mode };
            Pending.Add(op);
            return op;
        }

        // Frame step 1: the first pending load climbs to 0.9 over three frames, then activates once allowed.
        internal static void Step()
        {
            if (Pending.Count == 0) return;
            AsyncOperation op = Pending[0];
            if (op.progress >= 0.9f)
            {
                if (!op.allowSceneActivation) return;
                Pending.RemoveAt(0);
                LoadNow(op._entry, op._mode);
                op.progress = 1f;
                op.isDone = true;
                return;
            }
            op._steps++;
            op.progress = op._steps >= 3 ? 0.9f : op._steps * 0.3f;
        }

        internal static void LoadNow(SceneEntry entry, SceneManagement.LoadSceneMode mode)
        {
            if (mode == SceneManagement.LoadSceneMode.Single)
            {
                Lifecycle.DestroySceneObjects();
            }
            SceneRecord rec = new SceneRecord { Name = entry.Name, BuildIndex = entry.BuildIndex };
            if (mode == SceneManagement.LoadSceneMode.Single) Active = rec;
            Lifecycle.RunBuilder(entry.Build);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly SceneRecord _record;

        internal Scene(SceneRecord record)
        {
            _record = record;
        }

        public string name
        {
            get { return _record == null ? null : _record.Name; }
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Scenes.Active);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SceneEntry e = Scenes.Find(sceneName);
            if (e == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            return Scenes.Queue(e, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SceneEntry e = Scenes.Find(sceneBuildIndex);
            if (e == null)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return Scenes.Queue(e, mode);
        }
    }
}
