/*
 * Toggles the notification setting when clicked, then clears or pushes notifications to match, and
 * reports the new state in a message popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ControlNotificationButton : BaseButtonControl
{
    [SerializeField] private GameObject _disableObject;

    protected override void OnClickButtonHandler()
    {
        base.OnClickButtonHandler();
        // The flag is flipped first, so every later read in this handler sees the new value.
        BaseModel.ParentInstance.SetNotification(!BaseModel.ParentInstance.IsNotification);
        UpdateDisableObject();
        if (!BaseModel.ParentInstance.IsNotification)
        {
            BaseModel.ParentInstance.ClearNotification();
        }
        else
        {
            BaseModel.ParentInstance.PushNotification();
        }

        PopupManager.Instance.ShowPopup("MessagePopup", MessagePopup.BuildData("Message", "Notification is turn " + (BaseModel.ParentInstance.IsNotification ? "on." : "off.")), 0f);
    }

    protected override void OnInit()
    {
        base.OnInit();
        UpdateDisableObject();
    }

    private void UpdateDisableObject()
    {
        // The disable object is visible exactly while notifications are off.
        _disableObject.SetActive(!BaseModel.ParentInstance.IsNotification);
    }
}
