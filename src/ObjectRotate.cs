/*
 * Turns the object by _rotateSpeed degrees each frame, so speed follows the frame rate.
 */
using UnityEngine;

public class ObjectRotate : MonoBehaviour
{
    [SerializeField]
    private Vector3 _rotateSpeed = Vector3.forward;

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(_rotateSpeed);
    }
}
