using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

/// <summary>
/// The game's saved player flags: BaseModel's, plus the coin doubler, the rating threshold and the
/// daily notifications.
/// </summary>
public class Make7_Model : BaseModel
{
    private static Make7_Model _instance;

    /// <summary>
    /// Made on first use, which counts one play, and shared as BaseModel.ParentInstance.
    /// </summary>
    public static Make7_Model Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Make7_Model();
                ParentInstance = _instance;
            }
            return _instance;
        }
    }

    private const string DUPLICATE_KEY = "Model_Duplicate";
    /// <summary>
    /// A game must reach this score before the rating popup is offered.
    /// </summary>
    private const int SCORE_TO_SHOW_RATE = 100;

    public bool Duplicate { get; private set; }

    public Make7_Model()
    {
        Duplicate = StorageManager.LoadBool(DUPLICATE_KEY, false);
    }

    public void SetDuplicate()
    {
        // Like premium, the doubler is bought once and kept.
        Duplicate = true;
        StorageManager.Save(DUPLICATE_KEY, Duplicate);
    }

    public bool CheckShowRate(int score)
    {
        return score >= SCORE_TO_SHOW_RATE;
    }

    public override void ClearNotification()
    {
        NotificationManager.CancelAll();
    }

    /// <summary>
    /// One notification a day for each text, the first a day from now.
    /// </summary>
    public override void PushNotification()
    {
        base.PushNotification();
        for (int i = 0; i < Make7_StaticData.NOTIFICATION_CONTENTS.Length; i++)
        {
            NotificationManager.SendWithAppIcon(TimeSpan.FromDays(i + 1), Make7_StaticData.NOTIFICATION_TITLE, Make7_StaticData.NOTIFICATION_CONTENTS[i], Color.white, NotificationIcon.Bell);
        }
    }
}
