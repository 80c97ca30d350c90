/*
 * Fades a UI graphic in on show and out on hide, returning it to the alpha it had at
 * initialization rather than to full opacity.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
[DisallowMultipleComponent]
public class FadeShowEffect : BaseEffect
{
    [SerializeField]
    private Graphic _image;
    private float _firstAlpha;

    protected override void OnInit()
    {
        base.OnInit();

        Color tmp = _image.color;
        // Keeps the authored alpha, e.g. 0.8, as the show target before making the graphic fully
        // transparent.
        _firstAlpha = tmp.a;
        tmp.a = 0;
        _image.color = tmp;
    }

    public override void ShowEffect()
    {
        base.ShowEffect();

        if (gameObject.activeSelf)
        {
            // Adds up to half a second of random delay, so several graphics starting together fade
            // in staggered.
            _image.DOFade(_firstAlpha, _time).SetEase(_showEase).SetDelay(_delay + Random.Range(0f, 0.5f));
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
            _image.DOFade(0f, 0f);
        }
        else
        {
            _image.DOFade(0f, _time).SetEase(_hideEase).OnComplete(() =>
            {
                if (hideObject)
                {
                    gameObject.SetActive(false);
                }
            });
        }
    }
}
