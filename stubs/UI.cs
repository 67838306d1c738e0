// A stand-in for Unity's UI (Text, Slider, Button), not Unity: only what src/ and the example host call.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;

        /// <summary>
        /// Kept within 0..maxValue.
        /// </summary>
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0, maxValue);
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;

        /// <summary>
        /// A press: nothing happens while the button is not interactable.
        /// </summary>
        public void Click()
        {
            if (interactable)
            {
                onClick?.Invoke();
            }
        }
    }
}
