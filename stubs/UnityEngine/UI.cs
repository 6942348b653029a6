// Stand-in for Unity's UI, events and event system (not Unity): only the members that the scripts call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }

        internal UnityEvent Copy()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image { get { return GetComponent<Image>(); } }

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (Button)base.Copy(owner);
            copy.onClick = (ButtonClickedEvent)onClick.Copy();
            return copy;
        }
    }

    // Its text is shown in the Text on its object or under it.
    public class InputField : Component
    {
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                var shown = GetComponentInChildren<Text>(true);
                if (shown != null)
                {
                    shown.text = value;
                }
            }
        }

        /// <summary>
        /// The body is empty in this stub, whereas Unity's InputField.Select gives the field focus.
        /// </summary>
        public void Select()
        {
        }
    }

    public class Dropdown : Component
    {
        /// <summary>
        /// This is a plain field here, whereas setting Unity's Dropdown.value also refreshes the
        /// dropdown and fires onValueChanged.
        /// </summary>
        public int value;
    }

    public class Toggle : Component
    {
    }
}
