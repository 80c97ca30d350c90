/*
 * Exit popup whose only behaviour here is a close button that hides it through PopupManager; its
 * name comes from Make7_PopupName.
 */
using UnityEngine;
using UnityEngine.UI;

public class Make7_ExitPopup : Make7_BasePopup {

    public override string PopupName {
        get { return Make7_PopupName.EXIT_POPUP; }
    }

    [SerializeField]
    private Button _closeButton;

    protected override void OnAddEvent() {
        base.OnAddEvent();
        _closeButton.onClick.AddListener(OnClickCloseButtonHandler);
    }

    protected override void OnRemoveEvent() {
        base.OnRemoveEvent();
        _closeButton.onClick.RemoveListener(OnClickCloseButtonHandler);
    }

    private void OnClickCloseButtonHandler() {
        // Hides this instance directly rather than by name.
        PopupManager.Instance.HidePopup(this);
    }
}
