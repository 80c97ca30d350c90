// Stand-in for Unity's UnityEngine.UI.Selectable, Button and Scrollbar: interactable state and clicks, no visual transitions.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Tracks the pointer state and reports the resulting selection state to DoStateTransition,
    /// which derived classes can override. The base transition draws nothing.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled,
        }

        [SerializeField] private bool m_Interactable = true;

        private bool _pointerDown;
        private bool _pointerInside;

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                Transition(false);
            }
        }

        /// <summary>False when not interactable or when a CanvasGroup on this object or a parent
        /// is not interactable.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable) return false;
                }
            }
            return true;
        }

        protected SelectionState currentSelectionState
        {
            get
            {
                // This stub never yields Selected, unlike Unity's Selectable, which reports
                // Selected when the EventSystem has this object selected.
                if (!IsInteractable()) return SelectionState.Disabled;
                if (_pointerDown) return SelectionState.Pressed;
                if (_pointerInside) return SelectionState.Highlighted;
                return SelectionState.Normal;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable()
        {
            _pointerDown = false;
            _pointerInside = false;
            DoStateTransition(SelectionState.Normal, true);
            base.OnDisable();
        }

        /// <summary>
        /// Unity's base applies the component's color tint, sprite swap or animation here.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Any pointer button counts as a press in this stub; Unity's Selectable ignores
            // presses other than the left button.
            _pointerDown = true;
            Transition(false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            _pointerDown = false;
            Transition(false);
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            _pointerInside = true;
            Transition(false);
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            _pointerInside = false;
            Transition(false);
        }

        private void Transition(bool instant)
        {
            if (!IsActive()) return;
            DoStateTransition(currentSelectionState, instant);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>Raises onClick when the button is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any button's click raises onClick in this stub; Unity's Button reacts only to left
            // clicks.
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    /// <summary>Only referenced by ScrollRect; its value is not driven.</summary>
    public class Scrollbar : Selectable
    {
    }
}
