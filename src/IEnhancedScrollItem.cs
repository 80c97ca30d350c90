using UnityEngine;

/// <summary>
/// Contract for a scroll item: its data index, transform, owning scroll, and its center, deactivate
/// and dispose callbacks.
/// </summary>
public interface IEnhancedScrollItem
{
    int Index { get; set; }
    Transform transform { get; }
    void OnDeactive();
    void OnCenter();
    void OnOverCenter();
    void OnDispose();
    System.Type GetType();
    void SetScrollRect(EnhancedScroll scroll);
}
