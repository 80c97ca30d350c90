/*
 * Spawns pooled floating items at y = -half the rect's height and a random x, and recycles those
 * that have drifted wholly outside this UI rect. Start measures the rect, builds the pool and
 * list, places the first item and launches two endless coroutines: one adds an item every second,
 * the other sweeps every two seconds. Both coroutines share _items, which holds every item
 * currently pulled from the pool. The items move themselves; this class only places and returns
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundEffect : MonoBehaviour
{
    [SerializeField]
    private BackgroundEffectItem _baseBackgroundEffectItem;

    private PoolHelper _poolHelper;
    private List<BackgroundEffectItem> _items;
    private RectTransform _rectTransform
    {
        get
        {
            return transform as RectTransform;
        }
    }
    /// <summary>
    /// Half the rect's width and height, set once in Start, so a later resize is not picked up;
    /// e.g. an 800x600 rect gives x in [-400, 400] and y -300.
    /// </summary>
    private float _width, _height;

    private void Start()
    {
        _width = _rectTransform.rect.width / 2;
        _height = _rectTransform.rect.height / 2;

        _poolHelper = new PoolHelper();
        _items = new List<BackgroundEffectItem>();

        // The pool must be set up before the first GetItem pulls from it.
        _poolHelper.Init(this, _baseBackgroundEffectItem);
        _items.Add(GetItem());

        StartCoroutine(ThreadAdd());
        StartCoroutine(ThreadCheckToRemove());
    }

    private BackgroundEffectItem GetItem()
    {
        BackgroundEffectItem item = _poolHelper.Pull<BackgroundEffectItem>();
        item.transform.SetParent(transform);
        item.transform.localPosition = new Vector3(UnityEngine.Random.Range(-_width, _width), -_height, 0);
        item.gameObject.SetActive(true);
        return item;
    }

    private void OnDestroy()
    {
        _poolHelper.Clear();
    }

    IEnumerator ThreadAdd()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            yield return new WaitForEndOfFrame();
            _items.Add(GetItem());
        }
    }

    IEnumerator ThreadCheckToRemove()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);

            yield return new WaitForEndOfFrame();
            int len = _items.Count;
            // Walks backwards so RemoveAt does not shift items that are still to be checked.
            for (int i = len - 1; i >= 0; i--)
            {
                if (CheckOut(_items[i].transform as RectTransform))
                {
                    _poolHelper.Push(_items[i]);
                    _items.RemoveAt(i);
                }
            }
        }
    }

    private bool CheckOut(RectTransform rt)
    {
        // An item counts as out only once its bounds stop touching this rect, so a partly visible
        // item stays.
        return !RectOverlaps(_rectTransform, rt);
    }

    private static bool RectOverlaps(RectTransform rectTrans1, RectTransform rectTrans2)
    {
        // Both boxes are in rectTrans1's local space, which is where the relative bounds are given.
        Bounds boundsA = new Bounds(rectTrans1.rect.center, new Vector3(rectTrans1.rect.width, rectTrans1.rect.height, 10));
        Bounds boundsB = RectTransformUtility.CalculateRelativeRectTransformBounds(rectTrans1, rectTrans2);
        // Zeroes both centres' z so only x and y decide the overlap; boundsA's depth of 10 still
        // spans z 0.
        Vector3 c = boundsA.center;
        c.z = 0;
        boundsA.center = c;

        Vector3 c2 = boundsB.center;
        c2.z = 0;
        boundsB.center = c2;
        return boundsA.Intersects(boundsB);
    }
}
