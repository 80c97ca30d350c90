/*
 * A button laid over one board place. Clicking it asks the game to destroy that place's cell and
 * then to leave destroy mode. UpdateData must run first, so the button has a place and sits
 * centred on it at unit scale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Make7_DestroyCell : BaseView
{
    [SerializeField]
    private Button _destroyButton;

    private Make7_Place _place;

    public void UpdateData(Make7_Place place)
    {
        _place = place;
        transform.SetParent(place.transform);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        _destroyButton.onClick.AddListener(OnClickDestroyButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        _destroyButton.onClick.RemoveListener(OnClickDestroyButtonHandler);
    }

    private void OnClickDestroyButtonHandler()
    {
        Make7_Game.Instance.DestroyCell(_place);
        Make7_Game.Instance.DisableDestroyCell();
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }
}
