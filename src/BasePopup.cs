using UnityEngine;

/// <summary>
/// Base for every popup. PopupManager makes each one from its template, shows it, and destroys it
/// 2 seconds after it is hidden.
/// </summary>
public class BasePopup : BaseView
{
    private PopupManager _root;

    /// <summary>
    /// The name PopupManager knows the popup by; every popup overrides it.
    /// </summary>
    public virtual string PopupName
    {
        get { return null; }
    }

    public void InitRoot(PopupManager root)
    {
        _root = root;
    }

    /// <summary>
    /// The delay has already passed in PopupManager before the popup was made.
    /// </summary>
    public void Show(object data, float delay)
    {
        gameObject.SetActive(true);

        // Effects on inactive children activate them as they show.
        foreach (BaseEffect effect in GetComponentsInChildren<BaseEffect>(true))
        {
            effect.ShowEffect();
        }

        OnShow(data);
    }

    protected virtual void OnShow(object data)
    {
    }

    public void Hide()
    {
        foreach (BaseEffect effect in GetComponentsInChildren<BaseEffect>(true))
        {
            effect.HideEffect(false, true);
        }
    }

    public void HidePopupSelf()
    {
        _root.HidePopup(this);
    }
}
