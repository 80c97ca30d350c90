/*
 * Shows the current coin total in a ValueBox and refreshes it whenever CoinManager reports a
 * change. It runs in edit mode but reads CoinManager only while playing, since OnInit checks play
 * mode and BaseView skips subscriptions outside it.
 */
using UnityEngine;

[DisallowMultipleComponent]
[ExecuteInEditMode]
public class CoinBox : BaseView {

    [SerializeField]
    private ValueBox _valueBox;

    protected override void OnInit()
    {
        base.OnInit();

        if(Application.isPlaying && _valueBox != null)
            _valueBox.UpdateValue(CoinManager.Instance.Coin);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        CoinManager.Instance.UpdateCoinHandler += Instance_UpdateCoinHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        CoinManager.Instance.UpdateCoinHandler -= Instance_UpdateCoinHandler;
    }

    void Instance_UpdateCoinHandler(int coin, int change)
    {
        _valueBox.UpdateValue(coin);
    }
}
