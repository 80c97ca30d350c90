/*
 * One numbered tile, placed either on the board or inside a draggable group. It stores its value
 * and grid point, takes its sprite and color from the value, and animates a drop shadow and its
 * number text. AddPlace reparents it under a Make7_Place and copies that place's point, so Point
 * holds a real position only after that call. Dispose asks Make7_EffectManager for a score effect
 * with the value before destroying the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Make7_Cell : MonoBehaviour
{
    public const int WIDTH = 100;

    [SerializeField] private Sprite _maxSprite;
    [SerializeField] private Sprite _normalSprite;
    [SerializeField] private Text _valueText;
    [SerializeField] private Image _image;
    [SerializeField] private Image _shadowImage;
    private int _value;
    private Make7_Matrix.PointMatrix _point;

    public int Value
    {
        get { return _value; }
    }
    public Make7_Matrix.PointMatrix Point
    {
        get { return _point; }
    }

    public float GetRadius()
    {
        // Half the fixed width: 100 / 2f = 50.
        return WIDTH / 2f;
    }

    public Color GetColor()
    {
        return Make7_Game.Instance.GetColor(_value);
    }

    private void Start()
    {
        HideShadow();
    }

    public void ShowShadow()
    {
        _shadowImage.gameObject.SetActive(true);
        // Zeroes the shadow's world rotation each time it appears, even if the parent group has
        // been rotated.
        _shadowImage.transform.eulerAngles = Vector3.zero;
        // DOKill stops a running HideShadow fade before its OnComplete can fire, so that callback
        // cannot deactivate the shadow that is being shown again.
        _shadowImage.DOKill();
        _shadowImage.DOFade(1f, 0.5f);
    }

    public void HideShadow()
    {
        _shadowImage.DOKill();
        _shadowImage.DOFade(0f, 0.3f).OnComplete(() =>
        {
            _shadowImage.gameObject.SetActive(false);
        });
    }

    public void Dispose()
    {
        Make7_EffectManager.Instance.ShowScoreEffect(_value, transform.position);
        Destroy(gameObject);
    }

    public void AddPlace(Make7_Place place)
    {
        _point = place.PointData;
        transform.SetParent(place.transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        // UI children draw in sibling order, so the cell goes behind the place's other children.
        transform.SetAsFirstSibling();
    }

    public void FixRotate()
    {
        // Runs after a 0.3 s delay, longer than the group's 0.2 s turn. It slides the text back to
        // its local origin and sets its world rotation back to zero, so the number reads upright
        // again.
        _valueText.transform.DOLocalMove(Vector3.zero, 0.3f).SetDelay(0.3f);
        _valueText.transform.DORotate(Vector3.zero, 0.3f).SetDelay(0.3f);
    }

    public void UpdateValue(int value)
    {
        _image.sprite = _normalSprite;
        _value = value;
        // A value of 8 shows no text, but still gets its color from GetColor below.
        if (_value == 8)
        {
            transform.localScale = Vector3.one;
            _valueText.text = string.Empty;
        }
        else
        {
            _valueText.text = _value.ToString();
            // Only MAX_VALUE (7) switches to the max sprite; every other value keeps the normal
            // sprite set above.
            if (_value == Make7_Matrix.MAX_VALUE)
            {
                _image.sprite = _maxSprite;
            }
            transform.localScale = Vector3.one;
        }
        _image.color = Make7_Game.Instance.GetColor(_value);
    }
}
