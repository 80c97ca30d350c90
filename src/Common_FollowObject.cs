/*
 * Makes this object glide after a target by starting a half-second move whenever the target has
 * left the last destination; UpdateTarget switches targets and moves at once.
 */
using UnityEngine;
using DG.Tweening;

public class Common_FollowObject : MonoBehaviour
{
    [SerializeField]
    private Transform _target;


    private Vector3 _toPosition;

    private void Update()
    {
        // Equals compares exactly, so any change in the target's position starts a new tween.
        if (_target != null && _toPosition.Equals(_target.position) == false)
        {
            Move();
        }
    }

    private void Move()
    {
        _toPosition = _target.position;
        transform.DOMove(_toPosition, 0.5f);
    }

    public Transform GetTarget()
    {
        return _target;
    }

    public void UpdateTarget(Transform target)
    {
        _target = target;
        Move();
    }
}
