/*
 * A scene-wide factory for short-lived visual effects, reached through the static Instance that
 * Awake sets, so callers must run after this object has woken. Each Show method builds a prefab
 * copy through a matching Create helper and then hands the data to the effect. Most helpers parent
 * the copy under this transform at unit scale. ShowNewCellEffect destroys its plain GameObject
 * after 0.5 s. ShowNextValueEffect and ShowPlaceAllowEffect return their instance, so the caller
 * holds on to it.
 */
using UnityEngine;

public class Make7_EffectManager : MonoBehaviour
{
	/// <summary>
	/// Awake assigns this with no check, so if several managers exist, the last one to wake is the
	/// one used.
	/// </summary>
	public static Make7_EffectManager Instance;
	[SerializeField] private ScoreEffect _baseScoreEffect;
	[SerializeField] private Make7_CellEffect _baseCellEffect;
	[SerializeField] private GameObject _baseNewCellEffect;
	[SerializeField] private Make7_MaxCellEffect _baseMaxCellEffect;
	[SerializeField] private Make7_ComboEffect _baseComboEffect;
	[SerializeField] private Make7_PlaceAllowEffect _basePlaceAllowEffect;
	[SerializeField] private Make7_NextValueEffect _baseNextValueEffect;

	private void Awake()
	{
		Instance = this;
	}

	public void ShowScoreEffect(int value, Vector3 position)
	{
		ScoreEffect scoreEffect = CreateScoreEffect();
		scoreEffect.UpdateValue(value, position);
	}

	public Make7_NextValueEffect ShowNextValueEffect(Make7_Place place, int value)
	{
		Make7_NextValueEffect nextValueEffect = CreateNextValueEffect();
		nextValueEffect.UpdateData(place.PointData, value);
		// The effect is created under the manager, then moved under the place and zeroed so it
		// sits on the place's center.
		nextValueEffect.transform.SetParent(place.transform);
		nextValueEffect.transform.localScale = Vector3.one;
		nextValueEffect.transform.localPosition = Vector3.zero;
		return nextValueEffect;
	}

	public void ShowCellEffect(Color color, Vector3 position, Vector3 toPosition, float delay, bool root = false)
	{
		Make7_CellEffect cellEffect = CreateCellEffect();
		// Outside Classic mode the marker shrinks to 80% on x and y before UpdateData starts its
		// move.
		if(Make7_GameManager.Instance.CurrentMode.Id != Make7_GameMode.Make7_GameModeId.Classic) cellEffect.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		cellEffect.UpdateData(color, position, toPosition, delay, root);
	}

	public void ShowMaxEffect(Make7_Cell cell)
	{
		Make7_MaxCellEffect maxCellEffect = CreateMaxCellEffect();
		maxCellEffect.UpdateData(cell);
	}

	public void ShowComboEffect(int combo)
	{
		Make7_ComboEffect comboEffect = CreateComboEffect();
		// The int overload of Random.Range excludes its upper bound, so x runs from -100 to 99 at
		// a height of 200 in the manager's local space. UpdateData then raises it another 50.
		comboEffect.transform.localPosition = new Vector3(Random.Range(-100, 100), 200f);
		comboEffect.UpdateData(combo);
	}

	public void ShowNewCellEffect(Vector3 position)
	{
		GameObject effect = CreateNewCellEffect();
		effect.transform.position = position;
		// Gets a random z rotation of 0 to 359 degrees (the int overload), and is destroyed after
		// 0.5 s whatever it is doing.
		effect.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
		Destroy(effect, 0.5f);
	}

	public Make7_PlaceAllowEffect ShowPlaceAllowEffect(Transform target)
	{
		Make7_PlaceAllowEffect placeAllowEffect = CreatePlaceAllowEffect();
		placeAllowEffect.AddTarget(target);
		return placeAllowEffect;
	}

	private Make7_NextValueEffect CreateNextValueEffect()
	{
		Make7_NextValueEffect nextValueEffect = Instantiate(_baseNextValueEffect);
		nextValueEffect.transform.SetParent(transform);
		nextValueEffect.transform.localScale = Vector3.one;
		return nextValueEffect;
	}

	private ScoreEffect CreateScoreEffect()
	{
		ScoreEffect scoreEffect = Instantiate(_baseScoreEffect);
		scoreEffect.transform.SetParent(transform);
		scoreEffect.transform.localScale = Vector3.one;
		return scoreEffect;
	}

	private Make7_CellEffect CreateCellEffect()
	{
		Make7_CellEffect cellEffect = Instantiate(_baseCellEffect);
		cellEffect.transform.SetParent(transform);
		cellEffect.transform.localScale = Vector3.one;
		return cellEffect;
	}

	private GameObject CreateNewCellEffect()
	{
		GameObject newCellEffect = Instantiate(_baseNewCellEffect);
		newCellEffect.transform.SetParent(transform);
		newCellEffect.transform.localScale = Vector3.one;
		return newCellEffect;
	}

	private Make7_MaxCellEffect CreateMaxCellEffect()
	{
		Make7_MaxCellEffect maxCellEffect = Instantiate(_baseMaxCellEffect);
		maxCellEffect.transform.SetParent(transform);
		maxCellEffect.transform.localScale = Vector3.one;
		return maxCellEffect;
	}

	private Make7_PlaceAllowEffect CreatePlaceAllowEffect()
	{
		// Unlike the other helpers, this one does not reparent or rescale. The only placement step
		// in ShowPlaceAllowEffect is AddTarget with the given transform.
		Make7_PlaceAllowEffect placeAllowEffect = Instantiate(_basePlaceAllowEffect);
		return placeAllowEffect;
	}

	private Make7_ComboEffect CreateComboEffect()
	{
		Make7_ComboEffect comboEffect = Instantiate(_baseComboEffect);
		comboEffect.transform.SetParent(transform);
		comboEffect.transform.localScale = Vector3.one;
		return comboEffect;
	}
}
