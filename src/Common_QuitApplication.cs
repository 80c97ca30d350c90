/*
 * Opens a confirm popup on Escape/back and quits only if the player confirms.
 */
using UnityEngine;

public class Common_QuitApplication : MonoBehaviour
{
    private const string MESSAGE_TITLE = "Quit Game!!!";
    private const string MESSAGE_CONTENT = "Do you want to quit game?";

    private void Update()
    {
        if (BackKey.IsPressBackKey())
        {
            // The prompt opens only when PopupManager reports no popup open, so it is not stacked
            // on another one.
            if (!PopupManager.Instance.HasActivePopup)
            {
                System.Action<bool> callback = delegate (bool oke)
                 {
                     if (oke)
                     {
                         Application.Quit();
                     }
                 };

                PopupManager.Instance.ShowPopup("ConfirmPopup", ConfirmPopup.BuildData(MESSAGE_TITLE, MESSAGE_CONTENT, callback), 0);
            }
        }
    }
}
