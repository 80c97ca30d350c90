/*
 * Builds the level select screen. On init it hides the template level item, line and end objects.
 * It then clones one level item for each entry in LevelMananger.Instance.Levels and restores the
 * rate-gift flag from storage. The rate panel is kept as the last child and is hidden once
 * claimed. Claiming it adds 20 coins and saves the flag. The home button and the back key both
 * load the Home scene, but the back key does so only when no popup is open.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelView : BaseView
{
    [SerializeField]
    private Button _homeButton;
    [SerializeField]
    private Make7_LevelItem _baseLevelItem;
    [SerializeField]
    private Transform _contentTransform;
    [SerializeField]
    private Transform _baseLineTransform;
    [SerializeField]
    private Transform _endTransform;

    [SerializeField]
    private Transform _rateTransform;
    [SerializeField]
    private Button _rateButton;
    /// <summary>
    /// True until the gift is claimed; OnInit replaces it with the stored value, which defaults to
    /// true when nothing has been saved.
    /// </summary>
    private bool _rateGift = true;

    private List<Make7_LevelItem> _levels = new List<Make7_LevelItem>();
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _homeButton.onClick.AddListener(OnClickHomeButtonHandler);
        _rateButton.onClick.AddListener(OnClickRateButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _homeButton.onClick.RemoveListener(OnClickHomeButtonHandler);
        _rateButton.onClick.RemoveListener(OnClickRateButtonHandler);
    }

    private void OnClickRateButtonHandler()
    {
        // The flag is cleared before UpdateRateGift so the panel hides and the claim is saved,
        // which keeps it hidden on later visits.
        _rateGift = false;
        UpdateRateGift();
        CoinManager.Instance.Add(20);
    }


    private void Update()
    {
        if(BackKey.IsPressBackKey())
        {
            if(!PopupManager.Instance.HasActivePopup)
            {
                LoadSceneManager.Load("Home");
            }
            
        }
    }

    private void OnClickHomeButtonHandler()
    {
        LoadSceneManager.Load("Home");
    }

    private void UpdateRateGift()
    {
        // The panel's visibility and the stored key always take the same value.
        _rateTransform.gameObject.SetActive(_rateGift);
        StorageManager.Save("Make7_RateGiftKey", _rateGift);
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The templates stay in the scene inactive; each clone is activated in CreateItem.
        _baseLevelItem.gameObject.SetActive(false);
        _baseLineTransform.gameObject.SetActive(false);
        _endTransform.gameObject.SetActive(false);

        LoadDataLevels();

        // Loaded after the level list is built, so the panel's state comes from storage rather
        // than the field's initial value.
        _rateGift = StorageManager.LoadBool("Make7_RateGiftKey", true);
        UpdateRateGift();
    }

    private void LoadDataLevels()
    {
        foreach (var element in LevelMananger.Instance.Levels)
        {
            var item = CreateItem();
            item.UpdateData(element);
            _levels.Add(item);
        }
        // Moves the rate panel after all the level items just added.
        _rateTransform.SetAsLastSibling();
    }

    private Make7_LevelItem CreateItem()
    {
        var item = Instantiate(_baseLevelItem);
        item.gameObject.SetActive(true);
        // SetParent keeps world position by default, so scale and local position are reset right
        // after it.
        item.transform.SetParent(_contentTransform);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }

    private Transform CreateLine()
    {
        // Uses the same cloning steps as CreateItem, applied to the separator line template.
        var item = Instantiate(_baseLineTransform);
        item.gameObject.SetActive(true);
        item.transform.SetParent(_contentTransform);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }
}
