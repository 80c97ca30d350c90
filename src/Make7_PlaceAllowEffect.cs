/*
 * Marker that attaches itself to a target transform, centred and at unit scale, until Dispose
 * destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class Make7_PlaceAllowEffect : MonoBehaviour
{
    public void AddTarget(Transform target)
    {
        transform.SetParent(target);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }
}
