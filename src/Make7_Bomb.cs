/*
 * Countdown bomb tied to a matrix point. UpdateData arms it with the mode's starting time and
 * keeps its body kinematic. Each UpdateTime call counts down by one. Dispose hands the bomb to
 * physics and destroys it three seconds later.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Make7_Bomb : MonoBehaviour
{
    [SerializeField]
    private Text _timeText;

    [SerializeField]
    private Rigidbody2D _rigidbody2D;

    private Make7_Matrix.PointMatrix _pointData;

    public Make7_Matrix.PointMatrix PointData
    {
        get { return _pointData; }
    }

    public int Time
    {
        get { return _time; }
    }

    private int _time;

    private bool _warning;

    public void UpdateData(Make7_Matrix.PointMatrix point)
    {
        _pointData = point;
        _time = Make7_StaticData.TIME_BOMB_MODE;
        UpdateTimeText();
        _rigidbody2D.isKinematic = true;
    }

    public void UpdateTime()
    {
        _time--;
        UpdateTimeText();
    }

    private void UpdateTimeText()
    {
        // Once the count drops below zero, the label still reads "0".
        _timeText.text = _time > 0 ? _time.ToString() : "0";
        // The warning flag starts the red blinking tween only once, the first time the count
        // reaches three or less.
        if(_time <= 3 && !_warning)
        {
            _warning = true;
            _timeText.DOColor(Color.red, 0.5f).SetLoops(-1, LoopType.Yoyo).SetDelay(0.5f);
        }
    }

    public void Dispose()
    {
        _rigidbody2D.isKinematic = false;
        Destroy(gameObject, 3);
    }
}
