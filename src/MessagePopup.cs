/*
 * Fills a message dialog from the Hashtable that BuildData makes and closes it through
 * HidePopupSelf when the button is clicked. The close listener is added in OnAddEvent and removed
 * in OnRemoveEvent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a title and a message until closed.
/// </summary>
public class MessagePopup : BasePopup
{
    private const string TITLE_KEY = "Title";
    private const string CONTENT_KEY = "Content";

    [SerializeField] private Text _titleText;
    [SerializeField] private Text _contentText;
    [SerializeField] private Button _closeButton;

    /// <summary>
    /// The key strings must match those OnShow reads.
    /// </summary>
    public static Hashtable BuildData(string title, string content)
    {
        Hashtable table = new Hashtable();
        table.Add(TITLE_KEY, title);
        table.Add(CONTENT_KEY, content);
        return table;
    }

    public override string PopupName
    {
        get { return BasePopupName.MESSAGE_POPUP; }
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _closeButton.onClick.AddListener(OnClickCloseButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _closeButton.onClick.RemoveListener(OnClickCloseButtonHandler);
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        // Data that is not a Hashtable leaves both texts as the template has them.
        Hashtable table = data as Hashtable;
        if (table != null)
        {
            _titleText.text = (string) table[TITLE_KEY];
            _contentText.text = (string) table[CONTENT_KEY];
        }
    }

    private void OnClickCloseButtonHandler()
    {
        HidePopupSelf();
    }
}
