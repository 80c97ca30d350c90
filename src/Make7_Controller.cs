/*
 * Persistent singleton view that listens to CoinManager events and opens coin-related popups.
 */
using UnityEngine;

public class Make7_Controller : BaseView
{
    public static Make7_Controller Instance;

    private void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys its whole
        // GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        CoinManager.Instance.UpdateCoinHandler += Instance_UpdateCoinHandler;
        CoinManager.Instance.OutOfCoinHandler += Instance_OutOfCoinHandler;
    }
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        // Mirrors OnAddEvent so the CoinManager singleton stops calling this view after removal.
        CoinManager.Instance.UpdateCoinHandler -= Instance_UpdateCoinHandler;
        CoinManager.Instance.OutOfCoinHandler -= Instance_OutOfCoinHandler;

    }

    private void Instance_OutOfCoinHandler(int outCoin)
    {
        PopupManager.Instance.ShowPopup("NoCoinPopup", null, 0f);
    }

    private void Instance_UpdateCoinHandler(int coin, int change)
    {
        // A gain of 25 shows the get-coin popup with that amount, a gain of 10 does not, and no
        // negative change ever does.
        if (change >= 15)
        {
            PopupManager.Instance.ShowPopup(Make7_PopupName.GET_COIN_POPUP, Make7_GetCoinPopup.BuildData(change), 0f);
        }

    }

}
