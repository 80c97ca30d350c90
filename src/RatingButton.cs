/*
 * Button that opens this app's store rating page when clicked.
 */
using UnityEngine;

public class RatingButton : BaseButtonControl
{
    protected override void OnClickButtonHandler()
    {
        base.OnClickButtonHandler();

        AppRate.OpenRating();
    }
}
