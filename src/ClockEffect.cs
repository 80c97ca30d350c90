using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClockEffect : MonoBehaviour
{
    [SerializeField]
    private Image _image;

    private void Start()
    {
        _image.fillAmount = 0;
        // Fills from 0 to 1 over 5 s, then empties, forever; the direction turns after each fill
        // or emptying.
        _image.DOFillAmount(1, 5).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).OnStepComplete(() =>
        {
            Debug.LogError("s- ");
            _image.fillClockwise = !_image.fillClockwise;
        }).OnRewind(() => { Debug.LogError("s- "); });
    }
}
