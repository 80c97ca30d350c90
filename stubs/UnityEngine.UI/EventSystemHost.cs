// Stand-in for Unity's input module (host helper, not Unity API): delivers a touch to an object's event handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Sends pointer events straight to a target object (there is no raycasting). Each event goes,
    /// like the engine's hierarchy execution, to the first object from the target up through its
    /// parents that has an enabled component handling it, and to every such component on that
    /// object. An inactive target gets nothing. One pointer is tracked: its event data is kept from
    /// the press (or drag start) until the click or drag end, with delta updated on each event.
    /// </summary>
    public static class EventSystemHost
    {
        private static PointerEventData _pointer;

        static EventSystemHost()
        {
            Engine.Resetting += () => _pointer = null;
        }

        /// <summary>Pointer down, up and click on the target.</summary>
        public static void Click(GameObject target, Vector2 screenPosition = default)
        {
            PointerEventData data = Press(screenPosition);
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            _pointer = null;
        }

        /// <summary>Pointer down only; the pointer stays down for a following drag.</summary>
        public static void PointerDown(GameObject target, Vector2 screenPosition)
        {
            PointerEventData data = Press(screenPosition);
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        }

        public static void BeginDrag(GameObject target, Vector2 screenPosition)
        {
            PointerEventData data = Move(screenPosition);
            data.dragging = true;
            Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
        }

        public static void Drag(GameObject target, Vector2 screenPosition)
        {
            PointerEventData data = Move(screenPosition);
            data.dragging = true;
            Send<IDragHandler>(target, h => h.OnDrag(data));
        }

        public static void EndDrag(GameObject target, Vector2 screenPosition)
        {
            PointerEventData data = Move(screenPosition);
            data.dragging = false;
            Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
            _pointer = null;
        }

        private static PointerEventData Press(Vector2 screenPosition)
        {
            _pointer = new PointerEventData(EventSystem.current)
            {
                position = screenPosition,
                pressPosition = screenPosition,
                delta = Vector2.zero,
            };
            return _pointer;
        }

        private static PointerEventData Move(Vector2 screenPosition)
        {
            if (_pointer == null) return Press(screenPosition);
            _pointer.delta = screenPosition - _pointer.position;
            _pointer.position = screenPosition;
            return _pointer;
        }

        private static void Send<T>(GameObject target, Action<T> call) where T : class
        {
            if (target == null || !target.activeInHierarchy) return;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = Handlers<T>(t.gameObject);
                if (handlers.Count == 0) continue;
                foreach (T handler in handlers)
                {
                    call(handler);
                }
                return;
            }
        }

        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> result = new List<T>();
            if (!go.activeInHierarchy) return result;
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!(c is T handler)) continue;
                if (c is Behaviour b && !b.enabled) continue;
                result.Add(handler);
            }
            return result;
        }
    }
}
