// Stand-in for Unity's UnityEngine.EventSystems types (EventSystem, event data, handler interfaces): no raycasting.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>The scene's event system component. Events are fed by EventSystemHost, not by input polling.</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    /// <summary>One pointer (touch). EventSystemHost keeps the same instance from press to release,
    /// as the engine's input module does, so handlers that keep it see later positions.</summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        /// <summary>Current screen position in pixels.</summary>
        public Vector2 position { get; set; }
        /// <summary>Movement since the previous event of this pointer.</summary>
        public Vector2 delta { get; set; }
        /// <summary>Screen position where the pointer went down.</summary>
        public Vector2 pressPosition { get; set; }
        public bool dragging { get; set; }
    }
}
