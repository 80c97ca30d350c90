/*
 * A colored marker that flies between two points. UpdateData tints every image and sets the start
 * position. It then tweens to toPosition over 0.3 s after the given delay and destroys itself when
 * the move ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Make7_CellEffect : MonoBehaviour
{
	[SerializeField] private Image[] _images;
	[SerializeField] private GameObject _tailObject;

	public void UpdateData(Color color, Vector3 position, Vector3 toPosition, float delay, bool root)
	{
		_tailObject.SetActive(false);
		foreach (Image image in _images)
		{
			image.color = color;
		}
		transform.position = position;
		transform.DOMove(toPosition, 0.3f).SetDelay(delay).OnStart(() =>
		{
			// The tail appears only for non-root effects, and only once the delayed move starts.
			// It is turned to the angle Make7Helper.Angle gives for the start and target points.
			if (!root)
			{
				_tailObject.transform.eulerAngles = new Vector3(0, 0, Make7Helper.Angle(position, toPosition));
				_tailObject.SetActive(true);
			}
		}).OnComplete(() => Destroy(gameObject));
	}
}
