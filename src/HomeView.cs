/*
 * Runs the home screen. Its option, leaderboard and play buttons are wired and unwired through the
 * BaseView event hooks. On init it signs in to Google Play if needed, and shows a banner and
 * pushes a notification when the model allows. Each frame the back key opens a quit confirmation.
 * Public methods start the classic or bigger game mode, and bigger mode is unlocked through a
 * review prompt.
 */
using UnityEngine;
using UnityEngine.UI;
public class HomeView : BaseView
{

	[SerializeField]
	private Button _optionButton;
	[SerializeField]
	private Button _leaderboardButton;
	[SerializeField]
	private Button _playButton;

	protected override void OnAddEvent()
	{
		base.OnAddEvent();
		_optionButton.onClick.AddListener(OnClickOptionButtonHandler);
		_leaderboardButton.onClick.AddListener(OnClickLeaderboardButtonHandler);
		_playButton.onClick.AddListener(OnClickPlayButtonHandler);
	}

	protected override void OnRemoveEvent()
	{
		// Mirrors OnAddEvent by detaching the same three handlers.
		base.OnRemoveEvent();
		_optionButton.onClick.RemoveListener(OnClickOptionButtonHandler);
		_leaderboardButton.onClick.RemoveListener(OnClickLeaderboardButtonHandler);
		_playButton.onClick.RemoveListener(OnClickPlayButtonHandler);
	}
	private void OnClickPlayButtonHandler()
	{
		LoadSceneManager.Load("Level");
	}

	private void OnClickLeaderboardButtonHandler()
	{
		// The leaderboard opens only for a signed-in player; otherwise the click does nothing.
		if (GooglePlayHelper.IsAuthenticated)
		{
			GooglePlayHelper.ShowLeaderboard();
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
        if (!GooglePlayHelper.IsAuthenticated)
        {
			// Login gets a null callback, so the sign-in result is not handled here.
			GooglePlayHelper.Login(null);
        }
		if(Make7_Model.Instance.IsShowAds())
			AdmobBannerHelper.Instance.ShowBannerAdmob();
		
		if(Make7_Model.Instance.IsNotification)
		{
			Make7_Model.Instance.PushNotification();
		}

	}

	private void OnClickOptionButtonHandler()
	{
		PopupManager.Instance.ShowPopup("OptionPopup");
	}

	void Update()
	{
		if(BackKey.IsPressBackKey())
		{
			// The quit prompt is skipped while another popup is open.
			if(!PopupManager.Instance.HasActivePopup)
			{
				var data = ConfirmPopup.BuildData("Warning!!!", "Do you want to quit game?", (bool oke) => 
				{
					if(oke)
					{
						// Quits only when the player confirms; a cancel just closes the popup.
						Application.Quit();
					}
				});
				PopupManager.Instance.ShowPopup("ConfirmPopup", data);
			}
			
		}
	}

	public void PlayClassicMode()
	{
		// Classic mode passes the stored tutorial flag through, while bigger mode always starts
		// without a tutorial.
		Make7_GameManager.Instance.StartGame(Make7_GameMode.Make7_GameModeId.Classic, Make7_Model.Instance.AllowShowTutorial);
	}

	public void PlayBiggerMode()
	{
		Make7_GameManager.Instance.StartGame(Make7_GameMode.Make7_GameModeId.Bigger, false);
	}

	public void UnlockBiggerMode()
	{
		// While AllowShowTutorial is still set, the player is told to play Classic Mode first and
		// the review offer is not shown.
		if(Make7_Model.Instance.AllowShowTutorial)
		{
			PopupManager.Instance.ShowPopup("MessagePopup", MessagePopup.BuildData("Message", "You need play Classic Mode first"));
			return;
		}
		PopupManager.Instance.ShowPopup("ConfirmPopup", ConfirmPopup.BuildData("Warnning!!!", "Do you want to review my game to unlock Bigger Mode?", (bool oke) => 
		{
			if(oke) 
			{
				// The review is recorded before the rating page opens, whether or not the player
				// finishes rating.
				Make7_Model.Instance.SetReview();
				AppRate.OpenRating();
			}
		}));
	}
}
