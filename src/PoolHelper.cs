/*
 * Reuses clones of one template object. Init must run first; Pull hands out a parked object or a
 * new clone, and Push parks an object under a hidden container.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PoolHelper
{
    private Transform _placePool;
    private GameObject _baseItem;
    private MonoBehaviour _parent;

    private List<GameObject> _pools = new List<GameObject>();

    public void Init(MonoBehaviour parent, MonoBehaviour baseItem)
    {
        if (_placePool == null)
        {
            _placePool = new GameObject("Pool").AddComponent<RectTransform>();
            // The container is inactive, so anything parked under it stays hidden without changing
            // each object's own active flag.
            _placePool.gameObject.SetActive(false);
            _placePool.SetParent(parent.transform);
            _placePool.localPosition = Vector3.zero;
            _placePool.localScale = Vector3.one;
        }

        _baseItem = baseItem.gameObject;
        _parent = parent;
    }

    public GameObject Pull()
    {
        if (_pools.Count > 0)
        {
            // Takes the oldest parked object first; the pulled object stays under the hidden
            // container until the caller reparents it.
            GameObject item = _pools[0];
            _pools.RemoveAt(0);
            return item;
        }

        return CreateItem();
    }

    public T Pull<T>()
    {
        return Pull().GetComponent<T>();
    }

    public void Push(MonoBehaviour item)
    {
        item.transform.SetParent(_placePool);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        _pools.Add(item.gameObject);
    }

    public void Clear()
    {
        // Destroys only parked objects; ones pulled out and not pushed back are untouched.
        foreach (GameObject item in _pools)
        {
            GameObject.Destroy(item);
        }

        _pools.Clear();
    }

    private GameObject CreateItem(GameObject item = null)
    {
        return GameObject.Instantiate(item != null ? item : _baseItem);
    }
}
