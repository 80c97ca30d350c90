/*
 * Base for show/hide animation components that tracks IsShow and runs OnInit once, before the
 * first show. In play mode Start runs init unless Init ran earlier, then shows; each later enable
 * shows again, and each disable clears IsShow. Subclasses put their tweens in the overrides and
 * call the base so IsShow stays in step.
 */
using UnityEngine;
using DG.Tweening;

public class BaseEffect : MonoBehaviour
{
    [SerializeField]
    protected float _delay;

    private bool _isStart = false;
    public bool IsShow { get; private set; }
    private bool _isInit = false;

    [SerializeField]
    protected Ease _showEase = Ease.OutQuad;
    [SerializeField]
    protected Ease _hideEase = Ease.InQuad;
    [SerializeField]
    protected float _time = 0.4f;

    private void Start()
    {
        if (Application.isPlaying)
        {
            _isStart = true;
            if (!_isInit)
            {
                _isInit = true;
                OnInit();
            }
            ShowEffect();
        }
    }

    protected virtual void OnEnable()
    {
        // OnEnable runs before Start, so this guard keeps the first show from running before
        // OnInit has stored positions.
        if (_isStart)
        {
            ShowEffect();
        }
    }

    protected virtual void OnDisable()
    {
        IsShow = false;
    }

    public void Init()
    {
        if (!_isInit)
        {
            _isInit = true;
            OnInit();
        }
    }

    protected virtual void OnInit()
    {
        IsShow = false;
    }

    public virtual void ShowEffect()
    {
        IsShow = true;
    }

    public virtual void HideEffect(bool instantly = false, bool hideObject = false)
    {
        IsShow = false;
    }
}
