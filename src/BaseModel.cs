/*
 * Keeps app-wide player flags and a launch count in StorageManager, loading all of them in the
 * constructor. Each setter changes its property and saves it at once under its own key, so values
 * survive restarts. Each construction also raises NumberPlayTime by one and saves it, so it counts
 * as one play.
 */
using UnityEngine;

public class BaseModel
{
	public static BaseModel ParentInstance;
	/// <summary>
	/// Plays needed before ads: IsShowAds turns true once the count reaches 3, and only for
	/// non-premium users.
	/// </summary>
	private const int TIME_TO_SHOW_ADS = 3;


	public bool IsPremiumUser { get; private set; }
	public bool AllowShowRate { get; private set; }
	public bool AllowShowTutorial { get; private set; }
	public bool IsReview { get; private set; }
	public bool IsNotification { get; private set; }
	public int NumberPlayTime { get; private set; }

	private const string PREMIUM_USER_KEY = "Model_Premium_User";
	private const string ALLOW_SHOW_RATE_KEY = "Model_Allow_Show_Rate";
	private const string ALLOW_TUTORIAL_KEY = "Model_Allow_Show_Tutorial";
	private const string IS_REVIEW_KEY = "Model_IsReview";
	private const string IS_NOTIFICATION_KEY = "Model_IsNotification";
	private const string NUMBER_PLAY_TIME_KEY = "Model_NumberPlayTime";

	public BaseModel()
	{
		IsPremiumUser = StorageManager.LoadBool(PREMIUM_USER_KEY, false);
		AllowShowRate = StorageManager.LoadBool(ALLOW_SHOW_RATE_KEY, true);
		AllowShowTutorial = StorageManager.LoadBool(ALLOW_TUTORIAL_KEY, true);
		IsReview = StorageManager.LoadBool(IS_REVIEW_KEY, false);
		IsNotification = StorageManager.LoadBool(IS_NOTIFICATION_KEY, true);
		NumberPlayTime = StorageManager.LoadInt(NUMBER_PLAY_TIME_KEY, 0);
		// A first run loads 0 and stores 1.
		NumberPlayTime++;
		StorageManager.Save(NUMBER_PLAY_TIME_KEY, NumberPlayTime);
	}

	public bool IsShowAds()
	{
		return NumberPlayTime >= TIME_TO_SHOW_ADS && !IsPremiumUser;
	}

	public virtual void PushNotification()
	{
		// ClearNotification does nothing here, so subclasses supply both steps.
		ClearNotification();
	}

	public virtual void ClearNotification()
	{
	}

	public void SetNotification(bool value)
	{
		IsNotification = value;
		StorageManager.Save(IS_NOTIFICATION_KEY, IsNotification);
	}

	public void SetShowTutorial()
	{
		// Saves only on the first call; later calls change nothing.
		if (AllowShowTutorial)
		{
			AllowShowTutorial = false;
			StorageManager.Save(ALLOW_TUTORIAL_KEY, AllowShowTutorial);
		}
	}

	public void SetReview()
	{
		IsReview = true;
		StorageManager.Save(IS_REVIEW_KEY, IsReview);
	}

	public void ShowRate()
	{
		AllowShowRate = false;
		StorageManager.Save(ALLOW_SHOW_RATE_KEY, AllowShowRate);
	}

	public void SetPremiumUser()
	{
		IsPremiumUser = true;
		StorageManager.Save(PREMIUM_USER_KEY, IsPremiumUser);
	}
}
