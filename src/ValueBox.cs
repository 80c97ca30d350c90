/*
 * Shows an int in a Text, either at once or counting to it over half a second, and optionally
 * fills it into a format string.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ValueBox : MonoBehaviour
{
    [SerializeField]
    private bool _instantly;

    [SerializeField]
    private string _content;
    [SerializeField]
    private Text _valueText;


    private int _currentValue = 0;

    public void UpdateValue(int value)
    {
        if (_instantly)
        {
            UpdateContent(value);
        }
        else
        {
            // The count runs from the last animated target; e.g. 10 then 25 shows 10 through 25.
            // Instant updates leave _currentValue as it is.
            int v = _currentValue;
            _currentValue = value;
            // Tagged with this so OnDestroy can kill the tween before it writes to a destroyed
            // Text.
            DOTween.To(() => v, x => v = x, _currentValue, 0.5f).OnUpdate(() => UpdateContent(v)).SetTarget(this);
        }
    }

    public void OnDestroy()
    {
        DOTween.Kill(this);
    }

    private void UpdateContent(int value)
    {
        if (string.IsNullOrEmpty(_content))
        {
            _valueText.text = value.ToString();
        }
        else
        {
            // _content is a format string, where {0} takes the value.
            _valueText.text = string.Format(_content, value);
        }
    }
}
