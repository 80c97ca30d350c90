using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// LoadSceneManager class.
/// </summary>
public class LoadSceneManager
{
    /// <summary>
    /// Loading this scene in Single mode unloads the current scene first, so the old and target
    /// scenes are never resident together.
    /// </summary>
    private const string EMPTY_SCENE = "Empty";

    private static float _delay = 0f;

    public static event System.Action BeginLoadSceneHandler;
    public static event System.Action EndLoadSceneHandler;
    public static event System.Action<float> ProcessLoadSceneHandler;

    /// <summary>
    /// Set delay.
    /// </summary>
    /// <param name="delay">Delay.</param>
    public static void SetDelay(float delay)
    {
        _delay = delay;
    }

    /// <summary>
    /// Loads the with free memory.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="callback">Callback.</param>
    public static void LoadWithFreeMemory(string name, System.Action callback = null)
    {
        // Reset before the begin event so that only a begin handler can set a delay; a value left
        // from an earlier call never carries over.
        _delay = 0f;
        OnBeginLoadScene();
        // The target load starts only from this callback, once the empty scene has reached 0.9 and
        // been allowed to activate.
        TimerManager.RunThread(ThreadLoadALevel(EMPTY_SCENE, LoadSceneMode.Single, () => {
            // _delay is read here, after OnBeginLoadScene, so a delay set by a begin handler
            // (LoadScenePhase sets 1s) applies to the target load only.
            TimerManager.RunThread(ThreadLoadALevel(name, LoadSceneMode.Single, () => {
                if (callback != null)
                    callback();

                // Runs in the same frame activation is allowed, after the caller's callback and
                // before the new scene has finished activating.
                OnEndLoadScene();
            }, _delay));
        }, 0f));
    }

    public static void LoadWithFreeMemory(int index, System.Action callback = null)
    {
        _delay = 0f;
        OnBeginLoadScene();
        TimerManager.RunThread(ThreadLoadALevel(EMPTY_SCENE, LoadSceneMode.Single, () => {
            TimerManager.RunThread(ThreadLoadALevel(index, LoadSceneMode.Single, () => {
                if (callback != null)
                    callback();

                OnEndLoadScene();
            }, _delay));
        }, 0f));
    }

    /// <summary>
    /// Load the specified name, mode and callback.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="mode">Mode.</param>
    /// <param name="callback">Callback.</param>
    public static void Load(string name, LoadSceneMode mode = LoadSceneMode.Single, System.Action callback = null)
    {
        // Loads directly with no delay and no begin or end events; progress events still fire.
        TimerManager.RunThread(ThreadLoadALevel(name, mode, callback, 0f));
    }

    public static void Load(int index, LoadSceneMode mode = LoadSceneMode.Single, System.Action callback = null)
    {
        TimerManager.RunThread(ThreadLoadALevel(index, mode, callback, 0f));
    }

    /// <summary>
    /// Gets the name of the current scene.
    /// </summary>
    /// <value>The name of the current scene.</value>
    public static string CurrentScene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// Threads the load level.
    /// </summary>
    /// <returns>The load level.</returns>
    /// <param name="levelName">Level name.</param>
    /// <param name="mode">Mode.</param>
    /// <param name="callback">Callback.</param>
    static IEnumerator ThreadLoadALevel(string levelName, LoadSceneMode mode, System.Action callback, float delay)
    {
        OnProcessLoadScene(0f);

        yield return new WaitForSeconds(delay);

        // Each load follows its own operation, so a load started from the callback below does not
        // take over this loop.
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName, mode);
        // While activation is held, Unity stops progress at 0.9, which is what the check below
        // waits for.
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            yield return null;

            OnProcessLoadScene(operation.progress);

            // The allowSceneActivation test makes this block run once per load, so the 1.0 report
            // and the callback fire exactly once.
            if (operation.progress >= 0.9f && !operation.allowSceneActivation)
            {
                OnProcessLoadScene(1f);

                operation.allowSceneActivation = true;

                if (callback != null)
                    callback();
            }
        }
    }

    /// <summary>
    /// Threads the load level.
    /// </summary>
    /// <returns>The load level.</returns>
    /// <param name="index">Index.</param>
    /// <param name="mode">Mode.</param>
    /// <param name="callback">Callback.</param>
    static IEnumerator ThreadLoadALevel(int index, LoadSceneMode mode, System.Action callback, float delay)
    {
        // Same steps as the name overload, loading by build index instead.
        OnProcessLoadScene(0f);

        yield return new WaitForSeconds(delay);

        // Each load follows its own operation, so a load started from the callback below does not
        // take over this loop.
        AsyncOperation operation = SceneManager.LoadSceneAsync(index, mode);
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            yield return null;

            OnProcessLoadScene(operation.progress);

            if (operation.progress >= 0.9f && !operation.allowSceneActivation)
            {
                OnProcessLoadScene(1f);

                operation.allowSceneActivation = true;

                if (callback != null)
                    callback();
            }
        }
    }

    /// <summary>
    /// With no subscribers, these raisers do nothing.
    /// </summary>
    private static void OnBeginLoadScene()
    {
        if (BeginLoadSceneHandler != null)
            BeginLoadSceneHandler();
    }

    private static void OnEndLoadScene()
    {
        if (EndLoadSceneHandler != null)
            EndLoadSceneHandler();
    }

    private static void OnProcessLoadScene(float percent)
    {
        if (ProcessLoadSceneHandler != null)
            ProcessLoadSceneHandler(percent);
    }
}
