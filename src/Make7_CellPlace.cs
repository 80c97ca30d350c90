/*
 * Shows or hides a place's visual by toggling _placeObject, while the component itself stays
 * active.
 */
using UnityEngine;

public class Make7_CellPlace : BaseView
{
    [SerializeField] private GameObject _placeObject;

    public void Hide()
    {
        _placeObject.SetActive(false);
    }

    public void Show()
    {
        _placeObject.SetActive(true);
    }

}
