// Stand-in for Unity's engine (UnityEngine, UnityEngine.UI): RectTransform, legacy GUIText and the UI text and button components, kept as plain state (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>The transform of a UI element.</summary>
    public class RectTransform : Transform
    {
    }

    /// <summary>Legacy on-screen text.</summary>
    public class GUIText : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    /// <summary>A clickable UI control; the start invokes onClick on a tap.</summary>
    public class Button : UIBehaviour
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
        public Font font;
    }
}
