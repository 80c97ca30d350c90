/*
 * Keeps a single persistent instance that shows its effects while LoadSceneManager loads a scene
 * and hides them when loading ends. It hooks LoadSceneManager's static begin, end and progress
 * events through BaseView's add and remove event hooks. LoadWithFreeMemory resets the delay to 0
 * before raising the begin event, and the begin handler then sets it to 1 second. The target
 * scene's load reads that delay only after the empty scene has loaded, so it starts 1 second later
 * and the effects have time to show.
 */
using UnityEngine;

/// <summary>
/// LoadScenePhase class.
/// </summary>
public class LoadScenePhase : BaseView
{
    private static LoadScenePhase _instance = null;

    [SerializeField]
    private BaseEffect[] _effects;

    /// <summary>
    /// The first instance is kept across scene loads; any later copy destroys its whole GameObject,
    /// so only one overlay reacts to the events.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Raises the init event.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        // Every effect starts hidden, so nothing shows until a load begins.
        foreach (BaseEffect effect in _effects)
        {
            effect.HideEffect(true, false);
        }
    }

    /// <summary>
    /// Ons the add event.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        LoadSceneManager.BeginLoadSceneHandler   += LoadSceneManager_BeginLoadSceneHandler;
        LoadSceneManager.EndLoadSceneHandler     += LoadSceneManager_EndLoadSceneHandler;
        LoadSceneManager.ProcessLoadSceneHandler += LoadSceneManager_ProcessLoadSceneHandler;
    }

    /// <summary>
    /// Ons the remove event.
    /// </summary>
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        LoadSceneManager.BeginLoadSceneHandler   -= LoadSceneManager_BeginLoadSceneHandler;
        LoadSceneManager.EndLoadSceneHandler     -= LoadSceneManager_EndLoadSceneHandler;
        LoadSceneManager.ProcessLoadSceneHandler -= LoadSceneManager_ProcessLoadSceneHandler;
    }

    /// <summary>
    /// Subclasses can override this for progress: it gets 0 when each load starts, the operation's
    /// progress each frame, then 1 when activation is allowed.
    /// </summary>
    protected virtual void LoadSceneManager_ProcessLoadSceneHandler(float percent)
    {
    }

    protected virtual void LoadSceneManager_BeginLoadSceneHandler()
    {
        LoadSceneManager.SetDelay(1.0f);

        foreach (BaseEffect effect in _effects)
        {
            effect.ShowEffect();
        }
    }

    protected virtual void LoadSceneManager_EndLoadSceneHandler()
    {
        foreach (BaseEffect effect in _effects)
        {
            effect.HideEffect(false, true);
        }
    }
}
