/*
 * Slides a UI element in from off screen on show and back out on hide, along one configured axis,
 * using DOTween on its anchored position.
 */
using DG.Tweening;
using UnityEngine;
[DisallowMultipleComponent]
public class MoveShowEffect : BaseEffect
{
    public enum DirectionMove
    {
        Left,
        Right,
        Up,
        Down,
    }

    [SerializeField] private DirectionMove _moveType;

    private Vector2 _hidePosition;
    private Vector2 _showPosition;
    [SerializeField] private float offset = 640f;

    protected override void OnInit()
    {
        base.OnInit();

        RectTransform rect = this.transform as RectTransform;
        // The show position is wherever the element sits at initialization.
        _showPosition = rect.anchoredPosition;
        _hidePosition = rect.anchoredPosition;
        // Only one axis is replaced, and with an absolute value: shown at (100, 50) with Left and
        // offset 640, the hide position is (-640, 50).
        switch (_moveType)
        {
            case DirectionMove.Left:
                _hidePosition.x = -offset;
                break;
            case DirectionMove.Right:
                _hidePosition.x = offset;
                break;
            case DirectionMove.Up:
                _hidePosition.y = offset;
                break;
            case DirectionMove.Down:
                _hidePosition.y = -offset;
                break;
        }
    }

    public override void ShowEffect()
    {
        base.ShowEffect();
        RectTransform rect = this.transform as RectTransform;
        if (gameObject.activeSelf)
        {
            // Snaps to the hide position first, so the slide always starts from off screen even if
            // an earlier tween left it elsewhere.
            rect.anchoredPosition = _hidePosition;
            rect.DOAnchorPos(_showPosition, _time).SetEase(_showEase).SetDelay(_delay);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public override void HideEffect(bool instantly = false, bool hideObject = false)
    {
        base.HideEffect(instantly, hideObject);

        RectTransform rect = this.transform as RectTransform;
        // Stops any running show slide so it cannot fight the hide tween.
        rect.DOKill();
        if (instantly)
        {
            rect.anchoredPosition = _hidePosition;
        }
        else
        {
            rect.DOAnchorPos(_hidePosition, _time).SetEase(_showEase).OnComplete(() =>
            {
                if (hideObject)
                {
                    gameObject.SetActive(false);
                }
            });
        }
    }
}
