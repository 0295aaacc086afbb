// Engine stand-in: UnityEngine.EventSystems (EventSystem, pointer event data and handler interfaces).
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        // The last enabled EventSystem, as in Unity.
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        protected virtual void OnEnable() => current = this;
        /// <summary>
        /// Disabling the current system leaves null here even with another enabled; Unity falls
        /// back to another enabled one.
        /// </summary>
        protected virtual void OnDisable() { if (current == this) current = null; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
