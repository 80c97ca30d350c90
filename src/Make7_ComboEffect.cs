/*
 * A floating combo counter. It fades in over 0.3 s while rising 50 units over 0.5 s, starts fading
 * out after 2 s, and destroys itself at 4 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Make7_ComboEffect : MonoBehaviour
{
    [SerializeField] private Text _valueText;
    [SerializeField] private CanvasGroup _canvasGroup;

    public void UpdateData(int value)
    {
        _valueText.text = value.ToString();
        _canvasGroup.alpha = 0f;
        _canvasGroup.DOFade(1f, 0.3f);

        Vector3 position = transform.localPosition;
        position.y += 50f;
        transform.DOLocalMove(position, 0.5f);
        _canvasGroup.DOFade(0f, 0.5f).SetDelay(2f);
        Destroy(gameObject, 4f);
    }

}
