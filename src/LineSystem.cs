/*
 * Draws a straight UI bar between two local points by placing the object at the start point,
 * setting its width to the distance and rotating it toward the end point. This geometry is applied
 * again every frame, in edit mode too, and at once through SetPosition.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 선택자 조정기 스크립트
/// </summary>
[ExecuteInEditMode]
public class LineSystem : MonoBehaviour
{
    [SerializeField]
    private Vector3 _startPosition;
    [SerializeField]
    private Vector3 _endPosition;

    [SerializeField]
    private Image[] _images;

    [SerializeField]
    private Image image;

    private RectTransform rectTransform { get { return transform as RectTransform; } }

    public void SetPosition(Vector3 startPosition, Vector3 endPosition)
    {
        _startPosition = startPosition;
        _endPosition = endPosition;

        UpdateLine();
    }

    public void Dispose()
    {
        GameObject.Destroy(this.gameObject);
    }

    private void Start()
    {

    }

    /// <summary>
    /// Images in _images fade over 0.5 s and the single image over 0.2 s; the object itself stays
    /// until Dispose is called.
    /// </summary>
    public void FadeOut()
    {
        foreach (Image image in this._images)
        {
            image.DOFade(0f, 0.5f);
        }

        image.DOFade(0f, 0.2f);
    }

    private void Update()
    {
        UpdateLine();
    }

    #region utils

    private void UpdateLine()
    {
        transform.localPosition = _startPosition;

        float distance = Vector3.Distance(_startPosition, _endPosition);
        SetDistance(distance);

        // For example, start (0,0) and end (0,-10) give a width of 10 and a z rotation of -90.
        float angle = DragSystem.Angle(_startPosition, _endPosition);
        transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    private void SetDistance(float value)
    {
        Vector2 sizeDelta = rectTransform.sizeDelta;
        sizeDelta.x = value;

        rectTransform.sizeDelta = sizeDelta;
    }

    #endregion
}
