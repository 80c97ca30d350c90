/*
 * Slides a popup between its placed position and local x ±640: it parks at -640 at init, and
 * hiding moves it to +640.
 */
using UnityEngine;
using DG.Tweening;

[DisallowMultipleComponent]
public class PopupShowLeftRightEffect : BaseEffect
{
    private Vector2 _hidePosition;
    /// <summary>
    /// Stored as Vector2, so both moves also set local z to 0.
    /// </summary>
    private Vector2 _showPosition;

    protected override void OnInit()
    {
        base.OnInit();

        _showPosition = transform.localPosition;

        _hidePosition = transform.localPosition;
        _hidePosition.x = 640;

        // Only the first show comes from the left; ShowEffect does not reposition, so later shows
        // start from +640, where the last hide left it.
        transform.localPosition = new Vector3(-_hidePosition.x, _hidePosition.y);
    }

    public override void ShowEffect()
    {
        base.ShowEffect();
        transform.DOLocalMove(_showPosition, _time).SetEase(_showEase).SetDelay(_delay);
    }

    public override void HideEffect(bool instantly = false, bool hideObject = false)
    {
        base.HideEffect(instantly, hideObject);
        if (instantly)
        {
            transform.localPosition = _hidePosition;
        }
        else
        {
            transform.DOLocalMove(_hidePosition, _time).SetEase(_hideEase).OnComplete(() =>
            {
                if (hideObject)
                {
                    gameObject.SetActive(false);
                }
            });
        }
    }
}
