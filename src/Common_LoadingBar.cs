/*
 * Shows progress by animating the width of a bar rect between a minimum and a maximum.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Common_LoadingBar : MonoBehaviour
{
    [SerializeField]
    private RectTransform _percent;

    [SerializeField]
    private float _minWidth = 32;
    [SerializeField]
    private float _maxWidth = 250;

    public void UpdateData(float percent)
    {
        // Stops a running tween so the newest width wins.
        _percent.DOKill();
        // percent is a 0 to 1 fraction of _maxWidth, clamped; e.g. 0.5 gives 125, and 0.05 gives
        // 12.5, raised to 32.
        _percent.DOSizeDelta(new Vector2(Mathf.Clamp(percent * _maxWidth, _minWidth, _maxWidth), _percent.sizeDelta.y), 0.2f);
    }

    public void ResetData()
    {
        _percent.DOKill();
        _percent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _minWidth);
    }
}
