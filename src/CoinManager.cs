/*
 * Holds the player's coin balance in a shared static instance, loaded from storage at construction
 * and saved after each change. Take and Add change the balance, then raise UpdateCoinHandler with
 * the new total and the signed change. A Take larger than the balance changes nothing and raises
 * OutOfCoinHandler with the shortfall instead.
 */
using System;
using UnityEngine;

public class CoinManager
{
    public static CoinManager Instance = new CoinManager();

    private const string COIN_KEY = "CoinManager_Coin";

    public event Action<int, int> UpdateCoinHandler;
    public event Action<int> OutOfCoinHandler;

    private int _coin;

    public CoinManager()
    {
        Coin = StorageManager.LoadInt(COIN_KEY, 0);
        // This runs while the static instance is being built, before anyone can subscribe to the
        // event.
        UpdateCoin(Coin, 0);
    }

    public int Coin
    {
        get
        {
            return _coin;
        }
        set
        {
            _coin = value;
        }
    }

    public bool Take(int coinChange)
    {
        // Spending exactly the balance succeeds and leaves 0; e.g. balance 10 and Take(15) fails,
        // reporting 5 short.
        if (coinChange > Coin)
        {
            OutOfCoin(coinChange - Coin);
            return false;
        }
        else
        {
            Coin = Coin - coinChange;
            StorageManager.Save(COIN_KEY, Coin);
            UpdateCoin(Coin, -coinChange);
            return true;
        }
    }

    public bool Add(int coinChange)
    {
        // Negative amounts are refused, with no save and no event.
        if (coinChange < 0) return false;
        Coin = Coin + coinChange;
        StorageManager.Save(COIN_KEY, Coin);
        UpdateCoin(Coin, coinChange);
        return true;
    }

    protected virtual void UpdateCoin(int coin, int change)
    {
        if (UpdateCoinHandler != null)
            UpdateCoinHandler(coin, change);
    }

    protected virtual void OutOfCoin(int coin)
    {
        if (OutOfCoinHandler != null)
            OutOfCoinHandler(coin);
    }
}
