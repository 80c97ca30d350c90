using UnityEngine;



/// <summary>
/// Tells a scroll the item type and size for each data index, fills items with data and creates
/// item instances of a requested type.
/// </summary>
public interface IEnhancedScrollDelegate
{
    IEnhancedScrollItem CreateObject(EnhancedScroll scroll, System.Type type);
    System.Type GetType(EnhancedScroll scroll, int indexData);
    void SetData(EnhancedScroll scroll, IEnhancedScrollItem item, int indexData);
    Vector2 GetSizeItem(EnhancedScroll scroll, int indexData);
}
