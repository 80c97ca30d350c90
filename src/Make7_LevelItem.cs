/*
 * List entry for one game mode: shows its name, logo and price, and switches between a play view
 * and a locked view from LevelMananger's unlock state. Unlocking asks for confirmation, takes the
 * price from CoinManager and unlocks through LevelMananger. Every item listens to the manager's
 * unlock event and refreshes only when the id matches its own. UpdateData must run before any
 * button or event handler, since they all read _data.
 */
using UnityEngine;
using UnityEngine.UI;

public class Make7_LevelItem : BaseView {

	[SerializeField]
	private Button _playButton;

	[SerializeField]
	private Button _unlockButton;

	[SerializeField]
	private GameObject _unlockObject;

	[SerializeField]
	private GameObject _lockObject;

	[SerializeField]
	private Text _nameGameText;

	[SerializeField]
	private Text _contentLockText;

	[SerializeField]
	private ValueBox _priceValueBox;

	[SerializeField]
	private Image _logoImage;

	[SerializeField]
	private Sprite[] _logos;

	/// <summary>
	/// Set only by UpdateData; the handlers below use it without a null check.
	/// </summary>
	private LevelMananger.Make7_LevelData _data;

	protected override void OnAddEvent() {
		base.OnAddEvent();
		_unlockButton.onClick.AddListener(OnClickUnlockButtonHandler);
		_playButton.onClick.AddListener(OnClickPlayButtonHandler);
		// Every item gets every unlock event, so OnUnlockHandler filters by id.
		LevelMananger.Instance.UnlockHandler += OnUnlockHandler;
	}

	protected override void OnRemoveEvent() {
		base.OnRemoveEvent();
		_unlockButton.onClick.RemoveListener(OnClickUnlockButtonHandler);
		_playButton.onClick.RemoveListener(OnClickPlayButtonHandler);
		LevelMananger.Instance.UnlockHandler -= OnUnlockHandler;
	}

    private void OnUnlockHandler(int id) {
		// Refreshes this item and tells the player which mode was unlocked.
		if (_data.Id == id) {
			UpdateData(_data);
			PopupManager.Instance.ShowPopup("MessagePopup", MessagePopup.BuildData("Message", "[MODE] has successfully unlocked!".Replace("[MODE]", _data.Name)), 0f);
		}
    }

    public void UpdateData(LevelMananger.Make7_LevelData data) {
		_data = data;
		_nameGameText.text = _data.Name;
		// The logo array is indexed by level id, so it needs an entry for each id.
		_logoImage.sprite = _logos[_data.Id];
		_priceValueBox.UpdateValue(_data.Price);
		UpdateUnlock();
    }

	private void UpdateUnlock() {
		if (LevelMananger.Instance.HasUnlock(_data.Id)) {
			_unlockObject.SetActive(true);
			_lockObject.SetActive(false);
		}
		else {
			_unlockObject.SetActive(false);
			_lockObject.SetActive(true);
			_contentLockText.text = "Unlock by Coin";
		}
	}

    private void OnClickPlayButtonHandler() {
		// While the tutorial flag is set, only Classic can be started; other modes show a message
		// instead.
		if (Make7_Model.Instance.AllowShowTutorial && _data.GameModeId != Make7_GameMode.Make7_GameModeId.Classic) {
			PopupManager.Instance.ShowPopup("MessagePopup", MessagePopup.BuildData("Message", "You need play CLASSIC mode first!"), 0f);
			return;
		}
		// The tutorial flag is passed on, so the first Classic game runs with the tutorial.
		Make7_GameManager.Instance.StartGame(_data.GameModeId, Make7_Model.Instance.AllowShowTutorial);
    }

    private void OnClickUnlockButtonHandler() {
		// Placeholders are filled by plain string replacement before the confirm popup opens.
		PopupManager.Instance.ShowPopup("ConfirmPopup", ConfirmPopup.BuildData("Warning!!!", "Do you want to unlock [MODE] with [COIN] COIN?".Replace("[COIN]", _data.Price.ToString()).Replace("[MODE]", _data.Name), delegate(bool oke) {
			if (oke) {
				// Take is checked so that a player who cannot pay gets nothing unlocked.
				if (CoinManager.Instance.Take(_data.Price)) {
					LevelMananger.Instance.UnLock(_data.Id);
				}
			}
		}), 0f);
    }
}
