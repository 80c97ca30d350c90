/*
 * End-of-game popup that shows the finished mode, its score and best score, and grants a random
 * coin reward, doubled when the Duplicate flag is set. Its buttons open the mode's leaderboard, go
 * back home, or replay. Replay may be diverted into a rating popup. Leaving home or replaying may
 * show an interstitial ad when the model allows ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Make7_EndGamePopup : Make7_BasePopup {

    public override string PopupName {
        get { return Make7_PopupName.ENDGAME_POPUP; }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so rewards run from 1 to 9, not
    /// 10.
    /// </summary>
    private const int MAX_RESULT_COIN = 10;

    [SerializeField]
    private Text _modeText;

    [SerializeField]
    private Button _resetButton;

    [SerializeField]
    private Button _homeButton;

    [SerializeField]
    private Button _leaderboardButton;

    [SerializeField]
    private ValueBox _scoreBox;

    [SerializeField]
    private ValueBox _bestScoreBox;

    [SerializeField]
    private ValueBox _resultBox;

    [SerializeField]
    private GameObject _duplicateObject;

    protected override void OnAddEvent() {
        base.OnAddEvent();
        _resetButton.onClick.AddListener(OnClickResetButtonHandler);
        _homeButton.onClick.AddListener(OnClickHomeButtonHandler);
        _leaderboardButton.onClick.AddListener(OnClickLeaderboardButtonHandler);
    }

    protected override void OnRemoveEvent() {
        base.OnRemoveEvent();
        _resetButton.onClick.RemoveListener(OnClickResetButtonHandler);
        _homeButton.onClick.RemoveListener(OnClickHomeButtonHandler);
        _leaderboardButton.onClick.RemoveListener(OnClickLeaderboardButtonHandler);
    }

    protected override void OnShow(object data) {
        base.OnShow(data);
        // The enum's name is shown as text, e.g. "Classic".
        _modeText.text = Make7_GameManager.Instance.CurrentMode.Id.ToString();
        GameSound.Play("EndGame", 0f, false);
        _scoreBox.UpdateValue(Make7_GameManager.Instance.CurrentMode.Score);
        _bestScoreBox.UpdateValue(Make7_GameManager.Instance.CurrentMode.BestScore);
        int result = Random.Range(1, MAX_RESULT_COIN);
        // The box shows the base amount even when twice that is credited below.
        _resultBox.UpdateValue(result);
        // Example: a roll of 7 shows 7 but adds 14 coins when Duplicate is set.
        CoinManager.Instance.Add(Make7_Model.Instance.Duplicate ? result * 2 : result);
        // The marker shows whether the doubled amount was paid.
        _duplicateObject.SetActive(Make7_Model.Instance.Duplicate);
    }

    private void OnClickLeaderboardButtonHandler() {
        // Does nothing visible unless the player is signed in to Google Play; see
        // Make7_GameMode.OpenRank.
        Make7_GameManager.Instance.CurrentMode.OpenRank();
    }

    private void OnClickHomeButtonHandler() {
        HidePopupSelf();
        Make7_GameManager.Instance.OutGame();
        if (Make7_Model.Instance.IsShowAds()) {
            AdmobInterstitialHelper.Instance.Show();
        }
    }

    private void OnClickResetButtonHandler() {
        // If the rating check passes, only the rating popup opens: this popup stays up and the
        // game is not reset until the player presses replay again.
        if (Make7_Model.Instance.AllowShowRate && Make7_Model.Instance.CheckShowRate(Make7_GameManager.Instance.CurrentMode.Score)) {
            PopupManager.Instance.ShowPopup("RatingPopup", null, 0f);
        }
        else {
            HidePopupSelf();
            Make7_GameManager.Instance.ResetGame();
            if (Make7_Model.Instance.IsShowAds()) {
                AdmobInterstitialHelper.Instance.Show();
            }
        }
    }
}
