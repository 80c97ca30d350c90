/*
 * Grows an object from zero to its initial scale on show and shrinks it to zero on hide.
 */
using DG.Tweening;
using UnityEngine;
[DisallowMultipleComponent]
public class ScaleShowEffect : BaseEffect
{
    private Vector3 _toValue;

    protected override void OnInit()
    {
        base.OnInit();
        // Remembers the authored scale, e.g. (1.2, 1.2, 1), as the show target.
        _toValue = transform.localScale;
    }

    public override void ShowEffect()
    {
        base.ShowEffect();
        if (gameObject.activeSelf)
        {
            // Vector3.forward is (0, 0, 1), which collapses x and y to zero while keeping z at 1.
            transform.localScale = Vector3.forward;
            transform.DOScale(_toValue, _time).SetEase(_showEase).SetDelay(_delay);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public override void HideEffect(bool instantly = false, bool hideObject = false)
    {
        base.HideEffect(instantly, hideObject);
        if (instantly)
        {
            transform.localScale = Vector3.forward;
        }
        else
        {
            transform.DOScale(0f, _time).SetEase(_hideEase).OnComplete(() =>
            {
                if (hideObject)
                {
                    gameObject.SetActive(false);
                }
            });
        }
    }
}
