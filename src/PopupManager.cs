/*
 * Queues show and hide requests for named popups and applies at most one request per frame in
 * LateUpdate. Popup prefabs are registered by name from the serialized array in Init. A show
 * request creates a copy under this object after its delay, and a hide request hides the live copy
 * and destroys it two seconds later. Names are marked active as soon as a show is taken, but the
 * instance is stored only once it exists. UpdatePopupHandler fires after each completed show or
 * hide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to awake; while _keep is on, any later instance passes its canvas
    /// camera to it and destroys itself.
    /// </summary>
    public static PopupManager Instance;

    [SerializeField]
    private BasePopup[] _basePopups;
    protected Canvas _canvas;

    [SerializeField]
    protected bool _keep = true;

    private List<ActionPopup> _actions = new List<ActionPopup>();
    private Dictionary<string, BasePopup> _popups = new Dictionary<string, BasePopup>();
    /// <summary>
    /// Holds only popups already instantiated, while _activePopupNames is filled as soon as a show
    /// is taken, so it also blocks repeat shows during the delay.
    /// </summary>
    private Dictionary<string, BasePopup> _activePopup = new Dictionary<string, BasePopup>();
    private List<string> _activePopupNames = new List<string>();

    public event Action UpdatePopupHandler;

    public bool HasActivePopup
    {
        get { return _activePopup.Count > 0; }
    }

    private enum ActionPopupType
    { Show, Hide }

    /// <summary>
    /// One queued request; Data and Delay matter only for Show.
    /// </summary>
    private class ActionPopup
    {
        public ActionPopup(ActionPopupType actionsType, string popup, object data = null, float delay = 0f)
        {
            PopupName = popup;
            ActionsType = actionsType;
            Data = data;
            Delay = delay;
        }

        public float Delay { get; private set; }
        public string PopupName { get; private set; }
        public ActionPopupType ActionsType { get; private set; }
        public object Data { get; private set; }
    }

    protected virtual void Awake()
    {
        if (_keep)
        {
            if (Instance == null)
            {
                Instance = this;
                _canvas = gameObject.GetComponent<Canvas>();
                GameObject.DontDestroyOnLoad(this);
                Init();
            }
            else
            {
                // The surviving manager takes this scene's canvas camera before the duplicate is
                // removed.
                Instance._canvas.worldCamera = gameObject.GetComponent<Canvas>().worldCamera;
                Destroy(gameObject);
            }
        }
        else
        {
            if (Instance == null)
            {
                Instance = this;
                Init();
            }
        }
    }

    protected void Init()
    {
        // Clears existing children so that only popups created at runtime live under the manager.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        // A null entry or a popup with no name throws and stops registration of the remaining
        // entries; a duplicate name throws from Dictionary.Add.
        foreach (var popup in _basePopups)
        {
            if (popup != null && !string.IsNullOrEmpty(popup.PopupName))
            {
                _popups.Add(popup.PopupName, popup);
            }
            else
            {
                if (popup != null) throw new ApplicationException(string.Format("Popup {0} don't have set name, please check it !!!", popup.name));
                else throw new ApplicationException(string.Format("Entry {0} isn't a popup !!!", Array.IndexOf(_basePopups, popup)));
            }
        }
    }

    public void ShowPopup(string name, object data = null, float delay = 0f)
    {
        _actions.Add(new ActionPopup(ActionPopupType.Show, name, data, delay));
    }

    public void HidePopup(string name)
    {
        _actions.Add(new ActionPopup(ActionPopupType.Hide, name));
    }

    public void HidePopup(BasePopup popup)
    {
        _actions.Add(new ActionPopup(ActionPopupType.Hide, popup.PopupName));
    }

    /// <summary>
    /// Only queues hides, so _activePopup is not changed while it is iterated here; popups still
    /// waiting out their delay are not in it and stay queued to show.
    /// </summary>
    public void HideAnyPopup()
    {
        foreach (var popup in _activePopup.Values)
        {
            HidePopup(popup);
        }
    }

    protected virtual void LateUpdate()
    {
        UpdatePopup();
    }

    protected void OnUpdatePopup()
    {
        if (UpdatePopupHandler != null) UpdatePopupHandler();
    }

    private void UpdatePopup()
    {
        // Takes only the oldest request each frame, so three queued requests need three frames.
        if (_actions.Count > 0)
        {
            var act = _actions[0];
            _actions.RemoveAt(0);
            switch (act.ActionsType)
            {
                case ActionPopupType.Hide:
                    // A hide for a popup still being created is skipped, because it is not yet in
                    // _activePopup.
                    if (_activePopup.ContainsKey(act.PopupName))
                    {
                        _activePopupNames.Remove(act.PopupName);
                        var popup = _activePopup[act.PopupName];
                        _activePopup.Remove(act.PopupName);
                        popup.Hide();
                        Destroy(popup.gameObject, 2f);
                        OnUpdatePopup();
                    }
                    break;
                case ActionPopupType.Show:
                    // An unregistered name throws KeyNotFoundException from _popups.
                    if (!_activePopupNames.Contains(act.PopupName))
                    {
                        _activePopupNames.Add(act.PopupName);
                        StartCoroutine(ThreadCreatePopup(_popups[act.PopupName], delegate (BasePopup popup)
                        {
                            _activePopup.Add(act.PopupName, popup);
                            popup.Show(act.Data, act.Delay);
                            // As the last sibling, the popup draws above the earlier popups in the
                            // same canvas.
                            popup.transform.SetAsLastSibling();
                            OnUpdatePopup();
                        }, act.Delay));
                    }
                    break;
            }
        }
    }

    private IEnumerator ThreadCreatePopup(BasePopup basePopup, Action<BasePopup> callback, float delay)
    {
        // Waits at least one frame even with no delay, so the instance always appears after the
        // frame that took the request.
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return null;
        }

        BasePopup popup = Instantiate(basePopup);
        popup.InitRoot(this);
        popup.transform.SetParent(transform);
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = Vector3.one;
        // With zero offsets, the popup's rect edges sit exactly on its anchors inside the manager.
        var rectTransform = popup.transform as RectTransform;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        if (callback != null)
        {
            callback(popup);
        }
    }
}
