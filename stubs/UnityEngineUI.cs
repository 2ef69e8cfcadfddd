/*
 * Stand-in for the engine's UI and event-system API (UnityEngine.UI, UnityEngine.EventSystems,
 * UnityEngine.Events), only the members the scripts and the example call. Nothing is drawn.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        /// <summary>
        /// Invokes onClick without the check Unity makes that the button is active and
        /// interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }

    /// <summary>Dragging moves the content sideways by the drag.</summary>
    public class ScrollRect : Behaviour, IDragHandler
    {
        public Transform content;
        public void OnDrag(PointerEventData eventData) => content.position = content.position + new Vector3(eventData.delta.x, eventData.delta.y);
    }
}
