/*
 * Pads a Text with leading zeros up to _number characters, and pads it again whenever the text
 * differs from the value stored at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumbericFormat : MonoBehaviour
{
    [SerializeField]
    private Text _text;
    [SerializeField]
    private int _number = 5;

    private string _oldValue;

    private void Start()
    {
        UpdateValue();
        _oldValue = _text.text;
    }

    private void Update()
    {
        if (_oldValue != _text.text)
        {
            UpdateValue();
        }
    }


    private void UpdateValue()
    {
        string s = string.Empty;
        // e.g. "42" with _number 5 becomes "00042"; text already that long is left as it is.
        for (int i = _text.text.Length; i < _number; i++)
        {
            s = s + "0";
        }

        _text.text = s + _text.text;
    }
}
