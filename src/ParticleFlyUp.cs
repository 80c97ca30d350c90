/*
 * While enabled, spawns a copy of a template every _time seconds at a random spot around this
 * object, floats it up, shrinks it away and destroys it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParticleFlyUp : MonoBehaviour
{
    [SerializeField] private Transform _baseObject;

    [SerializeField]
    private float _height = 100f;
    [SerializeField]
    private float _time = 1f;
    [SerializeField]
    private float _offsizeX = 50f;
    [SerializeField]
    private float _offsizeY = 50f;

    private Coroutine _mainCoroutine;

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        // Unity stops the coroutine when the object is deactivated, so each enable starts a fresh
        // spawn loop.
        _mainCoroutine = StartCoroutine(ThreadMain());
    }

    IEnumerator ThreadMain()
    {
        while (true)
        {
            yield return new WaitForSeconds(_time);
            AddItem();
        }
    }

    private void AddItem()
    {
        Transform item = CreateItem();
        item.localPosition = new Vector3(Random.Range(-_offsizeX, _offsizeX), Random.Range(-_offsizeY, _offsizeY), 1);

        // Moves to the local height, not by it: an item starting at y -30 travels 130 units to
        // reach 100 in one second.
        item.DOLocalMoveY(_height, 1F);
        item.DOScale(0, 0.5F).SetDelay(0.6F);

        Destroy(item.gameObject, 1.5F);
    }
    private Transform CreateItem()
    {
        Transform item = Instantiate(_baseObject);
        item.gameObject.SetActive(true);
        item.SetParent(transform);
        item.localScale = Vector3.one;
        item.localPosition = Vector3.zero;
        return item;
    }
}
