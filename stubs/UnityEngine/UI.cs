// Stand-in for the Unity engine: placeholder, replaced by the UI part.
namespace UnityEngine { public class Canvas : Behaviour { } }
namespace UnityEngine.Events { public abstract class UnityEventBase { internal abstract UnityEventBase Copy(); } }
namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { public PointerEventData(EventSystem es) { } public Vector2 position; }
    public class EventSystem : MonoBehaviour { public static EventSystem current; }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData d); }
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => null;
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> f) where T : IEventSystemHandler => false;
    }
}
