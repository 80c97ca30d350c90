/*
 * Button that opens the developer's store page when clicked.
 */
using UnityEngine;

public class PublisherButton : BaseButtonControl
{
    protected override void OnClickButtonHandler()
    {
        base.OnClickButtonHandler();

        AppRate.OpenDevelopPage();
    }
}
