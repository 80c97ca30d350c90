/*
 * Popup with yes and no buttons: yes calls AppRate.OpenRating, records the review on the model and
 * hides the popup, while no only hides it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RatingPopup : BasePopup
{
    [SerializeField] private Button _yesButton;
    [SerializeField] private Button _noButton;

    public override string PopupName
    {
        get
        {
            return BasePopupName.RATING_POPUP;
        }
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        _yesButton.onClick.AddListener(OnClickYesButtonHandler);
        _noButton.onClick.AddListener(OnClickNoButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        // Mirrors OnAddEvent, so the buttons keep no listeners to this popup after its events are
        // removed.
        _yesButton.onClick.RemoveListener(OnClickYesButtonHandler);
        _noButton.onClick.RemoveListener(OnClickNoButtonHandler);
    }

    protected override void OnInit()
    {
        base.OnInit();
        BaseModel.ParentInstance.ShowRate();
    }

    private void OnClickNoButtonHandler()
    {
        PopupManager.Instance.HidePopup(this);
    }

    private void OnClickYesButtonHandler()
    {
        AppRate.OpenRating();
        // SetReview runs only on the yes path, so declining makes no call to the model.
        BaseModel.ParentInstance.SetReview();
        PopupManager.Instance.HidePopup(this);
    }
}
