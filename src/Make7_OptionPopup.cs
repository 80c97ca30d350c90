/*
 * Options popup with close, home, reset and tutorial buttons. OnShow picks which buttons show,
 * depending on whether the game is on the home screen. Home and reset close this popup first, then
 * ask for confirmation; on a yes they leave or reset the game and may show an interstitial ad. The
 * tutorial button starts Classic mode with the tutorial on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Make7_OptionPopup : Make7_BasePopup {

    public override string PopupName {
        // A literal name rather than a Make7_PopupName constant.
        get { return "OptionPopup"; }
    }

    [SerializeField]
    private Button _closeButton;

    [SerializeField]
    private Button _homeButton;

    [SerializeField]
    private Button _resetButton;

    [SerializeField]
    private Button _tutorialButton;

    /// <summary>
    /// Only shown or hidden in OnShow; no click listener is attached to it.
    /// </summary>
    [SerializeField]
    private Button _moreButton;

    protected override void OnAddEvent() {
        base.OnAddEvent();
        _closeButton.onClick.AddListener(OnClickCloseButtonHandler);
        _homeButton.onClick.AddListener(OnClickHomeButtonHandler);
        _resetButton.onClick.AddListener(OnClickResetButtonHandler);
        _tutorialButton.onClick.AddListener(OnClickTutorialButtonHandler);
    }

    protected override void OnRemoveEvent() {
        base.OnRemoveEvent();
        _closeButton.onClick.RemoveListener(OnClickCloseButtonHandler);
        _homeButton.onClick.RemoveListener(OnClickHomeButtonHandler);
        _resetButton.onClick.RemoveListener(OnClickResetButtonHandler);
        _tutorialButton.onClick.RemoveListener(OnClickTutorialButtonHandler);
    }

    private void OnClickTutorialButtonHandler() {
        // Always Classic with the tutorial flag true, whatever mode was chosen before.
        Make7_GameManager.Instance.StartGame(Make7_GameMode.Make7_GameModeId.Classic, true);
    }

    private void OnClickResetButtonHandler() {
        // This popup is hidden before the confirm popup opens, so "no" returns to the game without
        // options.
        PopupManager.Instance.HidePopup(this);
        PopupManager.Instance.ShowPopup("ConfirmPopup", ConfirmPopup.BuildData("Warnning!!!", "Do you want to reset game?", delegate(bool oke) {
            if (oke) {
                // Runs only on confirmation; the ad check comes after the reset.
                Make7_GameManager.Instance.ResetGame();
                if (Make7_Model.Instance.IsShowAds()) {
                    AdmobInterstitialHelper.Instance.Show();
                }
            }
        }), 0f);
    }

    protected override void OnShow(object data) {
        base.OnShow(data);
        // Each branch only changes the buttons it names; the rest keep whatever active state they
        // already had.
        bool isHome = Make7_GameManager.Instance.IsHome;
        if (isHome) {
            _homeButton.gameObject.SetActive(false);
            _resetButton.gameObject.SetActive(false);
            _moreButton.gameObject.SetActive(true);
        }
        else {
            _tutorialButton.gameObject.SetActive(false);
            _moreButton.gameObject.SetActive(false);
        }
    }

    private void OnClickHomeButtonHandler() {
        PopupManager.Instance.HidePopup(this);
        // Same pattern as reset: hide, confirm, then act only on yes.
        PopupManager.Instance.ShowPopup("ConfirmPopup", ConfirmPopup.BuildData("Warnning!!!", "Do you want to go home game?", delegate(bool oke) {
            if (oke) {
                Make7_GameManager.Instance.OutGame();
                if (Make7_Model.Instance.IsShowAds()) {
                    AdmobInterstitialHelper.Instance.Show();
                }
            }
        }), 0f);
    }

    private void OnClickCloseButtonHandler() {
        PopupManager.Instance.HidePopup(this);
    }
}
