/*
 * Copies a target cell's position and scale every frame. It destroys itself once the target
 * reference is null or the cell has been destroyed, since Unity treats destroyed objects as null.
 */
using UnityEngine;

public class Make7_MaxCellEffect : MonoBehaviour
{
    private Make7_Cell _target;

    private bool _isDestroy;
    
    public void UpdateData(Make7_Cell target)
    {
        _target = target;
    }

    private void Update()
    {
        if (_target != null)
        {
            transform.position = _target.transform.position;
            transform.localScale = _target.transform.localScale;
        }
        else
        {
            _isDestroy = true;
            Destroy(gameObject);
        }
    }
}
