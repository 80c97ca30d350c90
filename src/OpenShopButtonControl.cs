/// <summary>
/// Button whose click opens the popup named ShopPopup with no data.
/// </summary>
public class OpenShopButtonControl : BaseButtonControl
{
    protected override void OnClickButtonHandler()
    {
        base.OnClickButtonHandler();

        PopupManager.Instance.ShowPopup("ShopPopup", null, 0);
    }
}
