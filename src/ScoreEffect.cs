/*
 * Floating score label that pops in, shows a signed value, rises and fades, then destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoreEffect : MonoBehaviour
{
    [SerializeField]
    private Text _scoreText;

    private void Start()
    {
        this.transform.localScale = Vector3.forward;
        this.transform.DOScale(1f, 0.5f);
        _scoreText.DOFade(0f, 0f);
        _scoreText.DOFade(1f, 0.5f);
    }

    public void UpdateValue(int value, Vector3 position)
    {
        float timeDelay = Random.Range(0, 1f);
        this.transform.position = position;
        _scoreText.text = value > 0 ? "+" + value : "-" + Mathf.Abs(value);
        this.transform.DOLocalMove(this.transform.localPosition + Vector3.up * 100, 0.5f).SetDelay(timeDelay);
        _scoreText.DOFade(0f, 0.5f).SetDelay(timeDelay + 0.5f);

        // Two seconds covers the longest path: up to 1 second of random delay, then a 0.5 second
        // rise, then a 0.5 second fade.
        Destroy(this.gameObject, 2f);
    }
}
