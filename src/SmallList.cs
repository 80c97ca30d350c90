using System.Collections.Generic;

/// <summary>
/// Small list used by EnhancedScroll, with adding at either end.
/// </summary>
public class SmallList<T>
{
    private List<T> _items = new List<T>();

    public int Count
    {
        get { return _items.Count; }
    }

    public T this[int index]
    {
        get { return _items[index]; }
        set { _items[index] = value; }
    }

    public void Add(T item)
    {
        _items.Add(item);
    }

    public void AddStart(T item)
    {
        _items.Insert(0, item);
    }

    /// <summary>
    /// The item comes before the index, the reverse of List.Insert.
    /// </summary>
    public void Insert(T item, int index)
    {
        _items.Insert(index, item);
    }

    public bool Remove(T item)
    {
        return _items.Remove(item);
    }

    public void RemoveAt(int index)
    {
        _items.RemoveAt(index);
    }

    public void Clear()
    {
        _items.Clear();
    }

    public T First()
    {
        return _items[0];
    }

    public T Last()
    {
        return _items[_items.Count - 1];
    }
}
