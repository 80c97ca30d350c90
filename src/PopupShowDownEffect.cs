/*
 * Slides a popup down from above: its placed position is the shown spot, and the hidden spot is
 * the same x at local y 960. Showing an inactive object only activates it, and BaseEffect's
 * OnEnable then calls ShowEffect again to run the slide.
 */
using UnityEngine;
using DG.Tweening;

[DisallowMultipleComponent]
public class PopupShowDownEffect : BaseEffect
{
    private Vector3 _hidePosition;
    private Vector3 _showPosition;

    protected override void OnInit()
    {
        base.OnInit();

        // OnInit runs once, so the object's position at that moment must be its shown layout.
        _showPosition = transform.localPosition;

        _hidePosition = transform.localPosition;
        _hidePosition.y = 960;
    }

    public override void ShowEffect()
    {
        base.ShowEffect();

        if (gameObject.activeSelf)
        {
            // Jumps to the hidden spot first so every show slides in from above.
            transform.localPosition = _hidePosition;
            transform.DOLocalMove(_showPosition, _time).SetEase(_showEase).SetDelay(_delay);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public override void HideEffect(bool instantly = false, bool hideObject = false)
    {
        base.HideEffect(instantly, hideObject);
        // Instant hiding skips the tween and never deactivates the object, even when hideObject is
        // true.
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
