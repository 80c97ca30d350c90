/*
 * Button whose click opens the fan page through AppRate.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenFacebookPageButtonControl : BaseButtonControl
{
    protected override void OnClickButtonHandler()
    {
        base.OnClickButtonHandler();
        AppRate.OpenFanPage();
    }
}
