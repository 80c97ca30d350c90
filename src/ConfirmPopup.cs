/*
 * Fills a yes-or-no dialog from a Hashtable that BuildData makes, whose keys OnShow reads back to
 * set the title, the text and the callback. Both button listeners are added in OnAddEvent and
 * removed in OnRemoveEvent, and each click goes through Answer with its own bool.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks a yes or no question; either answer hides the popup and goes to the callback.
/// </summary>
public class ConfirmPopup : BasePopup
{
    private const string TITLE_KEY = "Title";
    private const string CONTENT_KEY = "Content";
    private const string CALLBACK_KEY = "Callback";

    [SerializeField] private Text _titleText;
    [SerializeField] private Text _contentText;
    [SerializeField] private Button _yesButton;
    [SerializeField] private Button _noButton;

    private Action<bool> _callback;

    /// <summary>
    /// The keys written here must match the ones OnShow reads. A null callback is stored as it is,
    /// and Answer then skips it.
    /// </summary>
    public static Hashtable BuildData(string title, string content, Action<bool> callback)
    {
        Hashtable table = new Hashtable();
        table.Add(TITLE_KEY, title);
        table.Add(CONTENT_KEY, content);
        table.Add(CALLBACK_KEY, callback);
        return table;
    }

    public override string PopupName
    {
        get { return BasePopupName.CONFIRM_POPUP; }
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
        _yesButton.onClick.RemoveListener(OnClickYesButtonHandler);
        _noButton.onClick.RemoveListener(OnClickNoButtonHandler);
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        // Data that is not a Hashtable leaves the texts and the callback unchanged.
        Hashtable table = data as Hashtable;
        if (table != null)
        {
            _titleText.text = (string) table[TITLE_KEY];
            _contentText.text = (string) table[CONTENT_KEY];
            _callback = table[CALLBACK_KEY] as Action<bool>;
        }
    }

    private void OnClickYesButtonHandler()
    {
        Answer(true);
    }

    private void OnClickNoButtonHandler()
    {
        Answer(false);
    }

    private void Answer(bool oke)
    {
        // The popup asks to be hidden first. Then the callback gets true for yes and false for no.
        HidePopupSelf();
        if (_callback != null)
        {
            _callback(oke);
        }
    }
}
