// Stand-in for UnityEngine.UI's Selectable, Button, Toggle and Slider (no pointer input here): they keep interactable/isOn/value and raise their events; the host presses a button with onClick.Invoke().
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            // Only stores the flag; Unity's setter also deselects the object in the EventSystem
            // when it turns non-interactable, and updates its look.
            set { m_Interactable = value; }
        }

        // The game sets no CanvasGroup.interactable, so only the button's own setting counts.
        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        // Only the pressed look would change here, and nothing is drawn.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                // Clamps only; there is no wholeNumbers option, so values are never rounded as
                // Unity's Slider can do.
                float clamped = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == clamped)
                {
                    return;
                }
                m_Value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
