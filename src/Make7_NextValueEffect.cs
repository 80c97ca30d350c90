/*
 * Text label showing a value at a matrix point; Point lets callers find the label for a given
 * point before Dispose removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Make7_NextValueEffect : MonoBehaviour
{
    [SerializeField]
    private Text _text;

    public Make7_Matrix.PointMatrix Point { get; private set; }

    public void UpdateData(Make7_Matrix.PointMatrix point, int value)
    {
        Point = point;
        _text.text = value.ToString();
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }
}
