// Stand-in for Unity UI (UnityEngine.UI) and Canvas: components that keep their texts, colours,
// images and listeners; nothing is drawn. InputField fires onValueChanged when its text changes.
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string value = "";

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        public bool isFocused { get; private set; }

        public string text
        {
            get { return value; }
            set
            {
                string next = value ?? "";
                if (next == this.value)
                {
                    return;
                }
                this.value = next;
                onValueChanged.Invoke(next);
            }
        }

        /// <summary>
        /// Sets isFocused at once, and nothing in this stub ever clears it, unlike Unity, where the
        /// field loses focus when it is deactivated or the user selects something else.
        /// </summary>
        public void ActivateInputField()
        {
            isFocused = true;
        }
    }
}
