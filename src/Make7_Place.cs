/*
 * One board slot bound to a matrix point. Init stores the point and hides the slot when the game
 * matrix reports the point as invalid; IsEmpty asks that same matrix. Colour changes go through
 * tweens, and ResetColor returns to the image colour captured in Start.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Make7_Place : MonoBehaviour
{
    private Make7_Matrix.PointMatrix _point;

    [SerializeField]
    private Image _image;

    private Color _normalColor;

    private Color _currentColor;

    public bool Available { get; private set; } 

    private void Start()
    {
        _normalColor = _image.color;

        if (Application.isPlaying)
        {
            // In play mode, the slot starts at scale (0,0,1) and grows to full size after a random
            // delay of 1 to 1.5 seconds, so the slots pop in staggered.
            transform.localScale = Vector3.forward;
            transform.DOScale(1, 0.5f).SetDelay(Random.Range(1.0f, 1.5f));
        }
    }

    public bool IsEmpty()
    {
        return Make7_Game.Instance.Matrix.EmptyCell(PointData);
    }

    public Make7_Matrix.PointMatrix PointData
    {
        get
        {
            return _point;
        }
    }

    public void Init(Make7_Matrix.PointMatrix point)
    {
        _point = point;
        if (Make7_Game.Instance.Matrix.ValidCell(_point))
        {
            Available = true;
        }
        else
        {
            Available = false;
            Hide();
        }
    }

    public void SetColor(Color color)
    {
        UpdateColor(color);
    }

    public void Boom()
    {
        // Four yoyo loops flash to white and back twice, ending on the starting colour.
        _image.DOColor(Color.white, 0.3f).SetLoops(4, LoopType.Yoyo);
    }

    public void ResetColor()
    {
        UpdateColor(_normalColor);
    }

    public float GetRadius()
    {
        return 50.0f;
    }

    public void Hide()
    {
        _image.enabled = false;
    }

    private void UpdateColor(Color color)
    {
        _currentColor = color;
        _image.DOColor(_currentColor, 0.3f);
    }
}
