/*
 * Button that plays a rewarded video and grants a fixed number of coins when the video finishes. A
 * "loading" message stays on screen while the ad helper works, and its callback removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Make7_FreeCoin : BaseView {
    
    [SerializeField]
    private Button _button;

    /// <summary>
    /// Set per instance in the inspector; 5 is only the default.
    /// </summary>
    [SerializeField]
    private int _coin = 5;

    protected override void OnAddEvent() {
        base.OnAddEvent();
        _button.onClick.AddListener(OnClickFreeCoinButtonHandler);
    }

    protected override void OnRemoveEvent() {
        base.OnRemoveEvent();
        _button.onClick.RemoveListener(OnClickFreeCoinButtonHandler);
    }

    private void OnClickFreeCoinButtonHandler() {
        // This message stays up until the video callback below hides it.
        PopupManager.Instance.ShowPopup("MessagePopup", MessagePopup.BuildData("Message", "Loading video, Please wait."), 0f);
        AdmobVideoHelper.Instance.Show(delegate(bool complete) {
            // Hidden first so the loading message never stays up, whatever the outcome.
            PopupManager.Instance.HidePopup("MessagePopup");
            if (complete) {
                CoinManager.Instance.Add(_coin);
            }
            else {
                // An unfinished or failed video grants nothing.
                PopupManager.Instance.ShowPopup("MessagePopup", MessagePopup.BuildData("Message", "Something wrong!!!, try it late."), 0f);
            }
        });
    }
}
