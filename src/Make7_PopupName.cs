/// <summary>
/// Adds name strings for the end-game, exit and get-coin popups to BasePopupName; those popups
/// return these from PopupName.
/// </summary>
public class Make7_PopupName : BasePopupName {
    public static string ENDGAME_POPUP = "EndGamePopup";
    public static string EXIT_POPUP = "ExitPopup";
    public static string GET_COIN_POPUP = "GetCoinPopup";
}
