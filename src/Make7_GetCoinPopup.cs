/*
 * Popup that shows a coin amount passed in a Hashtable from BuildData, plays a sound, and hides
 * itself three seconds later with a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Make7_GetCoinPopup : BasePopup {

    /// <summary>
    /// Callers should pass this table as the show data; OnShow reads the amount back under the same
    /// key.
    /// </summary>
    public static Hashtable BuildData(int coin) {
        Hashtable table = new Hashtable();
        table.Add(COIN_KEY, coin);
        return table;
    }

    public override string PopupName {
        get { return Make7_PopupName.GET_COIN_POPUP; }
    }

    private const string COIN_KEY = "Coin";

    [SerializeField]
    private ValueBox _valueBox;

    protected override void OnShow(object data) {
        base.OnShow(data);
        Hashtable table = data as Hashtable;
        if (table != null) {
            // The value must be a boxed int; any other type makes this unboxing cast throw.
            int coin = (int) table[COIN_KEY];
            _valueBox.UpdateValue(coin);
        }

        GameSound.Play("GetCoin", 0f, false);
        // The delay runs on this component, so it stops if the object is disabled before it ends.
        StartCoroutine(ThreadHidePopup(3));
    }

    private IEnumerator ThreadHidePopup(float delay) {
        yield return new WaitForSeconds(delay);
        PopupManager.Instance.HidePopup(this);
    }
}
