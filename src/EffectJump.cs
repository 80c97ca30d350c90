using UnityEngine;
using DG.Tweening;

public class EffectJump : MonoBehaviour
{
    [SerializeField]
    private float delay = 0;
    [SerializeField]
    private float _scale = 1.1f;

    private Vector3 _baseScale;

    private void Awake()
    {
        _baseScale = transform.localScale;
    }

    private void OnEnable()
    {
        // A random extra delay of up to 1 s keeps several pulsing objects out of step.
        float randomTime = Random.Range(0f, 1f);
        transform.DOScale(_scale, 1).SetLoops(-1, LoopType.Yoyo).SetDelay(delay + randomTime).SetEase(Ease.InQuad);
    }

    private void OnDisable()
    {
        // Kills the endless loop so a re-enable does not stack a second one, and puts back the
        // size it had, so the next loop starts from there.
        transform.DOKill();
        transform.localScale = _baseScale;
    }
}
