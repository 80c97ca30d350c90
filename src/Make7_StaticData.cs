/// <summary>
/// Shared constants for the game: a coin amount, two bomb-mode timing values, storage keys, and the
/// text for popups and notifications. LevelMananger uses LEVEL_UNLOCKS_KEY as the storage key for
/// its unlock list. The unlock popup texts contain the bracketed tokens [MODE] and [COIN], which
/// callers must replace before display. NOTIFICATION_CONTENTS repeats the four notification strings
/// in a static array that, unlike the constants, can be changed at runtime.
/// </summary>
public static class Make7_StaticData
{
    public const int FACEBOOK_COIN = 25;
    public const int TIME_BOMB_MODE = 9;
    public const int COUNT_TIME_ADD_BOMB_MODE = 4;
    public const string LEVEL_UNLOCKS_KEY = "Make7_LevelUnlockKey";
    public const string RATE_GIFT_KEY = "Make7_RateGiftKey";

    public const string CONFIRM_POPUP_TITLE = "Warning!!!";
    public const string CONFIRM_POPUP_CONTENT_QUIT_GAME = "Do you want to quit game?";
    public const string CONFIRM_POPUP_CONTENT_UNLOCK_LEVEL = "Do you want to unlock [MODE] with [COIN] COIN?";
    public const string MESSAGE_POPUP_TITLE = "Message";
    public const string MESSAGE_CONTENT_UNLOCK_LEVEL = "[MODE] has successfully unlocked!";
    public const string MESSAGE_CONTENT_PLAY_CLASSIC_FIRST = "You need play CLASSIC mode first!";

    public const string NOTIFICATION_TITLE = "Play Time!!!";
    public const string NOTIFICATION_CONTENT_1 = "Now relax with Make 7";
    public const string NOTIFICATION_CONTENT_2 = "Make 7 are waiting you come back!";
    public const string NOTIFICATION_CONTENT_3 = "Kill boring now!";
    public const string NOTIFICATION_CONTENT_4 = "Hurry up!!! get some relax with Make 7";

    public static string[] NOTIFICATION_CONTENTS = new string[] {
        "Now relax with Make 7",
        "Make 7 are waiting you come back!",
        "Kill boring now!",
        "Hurry up!!! get some relax with Make 7"
    };
}
