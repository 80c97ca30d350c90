/*
 * Drives subclass hooks from the Unity lifecycle. Start runs OnInit once and subscribes through
 * OnAddEvent; later enables resubscribe, and each disable or destroy unsubscribes, with flags
 * keeping add and remove alternating and skipping both outside play mode.
 */
using UnityEngine;

public class BaseView : MonoBehaviour
{
	private bool _initialized;
	private bool _addEvent;
	private bool _isStart;

    public void Init()
    {
        if(!_initialized)
        {
            _initialized = true;

            OnInit();
        }
    }

    protected void AddEvent()
    {
        if (!Application.isPlaying) return;

        if(!_addEvent)
        {
            _addEvent = true;

            OnAddEvent();
        }
    }

    protected void RemoveEvent()
    {
        if (!Application.isPlaying) return;

        if (_addEvent)
        {
            _addEvent = false;

            OnRemoveEvent();
        }
    }

    protected virtual void Start ()
    {
        _isStart = true;

        Init();

        AddEvent();
	}

	protected virtual void OnEnable ()
    {
		// Enables before the first Start are skipped because Start subscribes on its own.
		if(_isStart)
        {
            AddEvent();
        }
	}

    protected virtual void OnDisable()
    {
        RemoveEvent();
    }

    protected virtual void OnDestroy()
    {
        RemoveEvent();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnAddEvent()
    {
    }

    protected virtual void OnRemoveEvent()
    {
    }
}
