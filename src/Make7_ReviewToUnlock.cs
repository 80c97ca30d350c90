/*
 * Shows one of two objects each frame, depending on the model's IsReview flag.
 */
using UnityEngine;

public class Make7_ReviewToUnlock : MonoBehaviour {

    [SerializeField]
    private GameObject _unlock;

    [SerializeField]
    private GameObject _lock;

    /// <summary>
    /// Polled every frame, so a change to IsReview shows up on the next frame.
    /// </summary>
    private void Update() {
        _unlock.SetActive(Make7_Model.Instance.IsReview);
        _lock.SetActive(!Make7_Model.Instance.IsReview);
    }
}
