/*
 * Sets world rotation to the Rotate angles every frame, in the editor as well, overriding parent
 * rotation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class KeepRotate : MonoBehaviour
{
    public Vector3 Rotate;

    private void Update()
    {
        transform.eulerAngles = Rotate;
    }
}
