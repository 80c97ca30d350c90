/*
 * Gives a pooled floating sprite a new random drift, spin, size and sprite each time it is
 * enabled, then moves and turns it every frame. Velocity and spin are per-frame steps, so speed
 * follows the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundEffectItem : MonoBehaviour
{
    [SerializeField]
    private Image _rootObject;
    [SerializeField]
    private Sprite[] _sprites;

    private Vector2 _velocity;
    [SerializeField]
    private float _minSpeed = 0.1f;
    [SerializeField]
    private float _maxSpeed = 0.1f;

    private float _rotate;
    private static float MIN_ROTATE = -0.5f;
    private static float MAX_ROTATE = 0.5f;

    private static float MIN_SCALE = 0.5f;
    private static float MAX_SCALE = 1;

    private void Start()
    {
        transform.localScale = Vector3.one;
    }

    private void OnEnable()
    {
        // x drift is in [-0.01, 0.01] and y in [_minSpeed, _maxSpeed]; with both defaults at 0.1,
        // y is always 0.1 per frame.
        _velocity = new Vector2(Random.Range(-0.01f, 0.01f), Random.Range(_minSpeed, _maxSpeed));
        _rotate = Random.Range(MIN_ROTATE, MAX_ROTATE);

        float scale = Random.Range(MIN_SCALE, MAX_SCALE);
        // Scale goes on the child image, not this transform, so Start's reset of this transform to
        // one does not undo it.
        _rootObject.transform.localScale = new Vector3(scale, scale, 1);

        SetSprite();
    }

    private void Update()
    {
        transform.Translate(_velocity);
        _rootObject.transform.Rotate(0, 0, _rotate);
    }

    private void SetSprite()
    {
        // With no sprites the Image keeps whatever sprite it already had.
        if (_sprites.Length > 0)
        {
            int index = UnityEngine.Random.Range(0, _sprites.Length);
            _rootObject.sprite = _sprites[index];
        }
    }
}
