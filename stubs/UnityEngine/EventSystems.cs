// Stand-in for the Unity engine: the event system. No mouse: the host clicks objects through
// Engine.Click, and input modules (CursorController) point at UI objects by their screen rectangle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        GameObject selected;

        /// <summary>The last enabled event system.</summary>
        public static EventSystem current => systems.Count > 0 ? systems[systems.Count - 1] : null;
        public GameObject currentSelectedGameObject => selected;
        public void SetSelectedGameObject(GameObject go) { selected = go; }

        protected override void OnEnable() { systems.Remove(this); systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); }

        // Each frame the enabled input modules on this object do their work.
        void Update()
        {
            foreach (BaseInputModule m in GetComponents<BaseInputModule>())
                if (m.enabled) m.Process();
        }

        /// <summary>The active UI graphics (raycast targets) whose screen rectangle holds the pointer, topmost first:
        /// by their canvas's sortingOrder, then the later drawn.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (GameObject g in Engine.AllObjects())
            {
                if (!g.activeInHierarchy || !(g.transform is RectTransform rt)) continue;
                if (!g.GetComponents<UI.Graphic>().Any(c => c.enabled && c.raycastTarget)) continue;
                Vector3 p = rt.position, s = rt.lossyScale;
                float hw = Mathf.Abs(rt.sizeDelta.x * s.x) / 2, hh = Mathf.Abs(rt.sizeDelta.y * s.y) / 2;
                Vector2 at = eventData.position;
                if (at.x >= p.x - hw && at.x <= p.x + hw && at.y >= p.y - hh && at.y <= p.y + hh)
                    raycastResults.Insert(0, new RaycastResult { gameObject = g }); // later drawn on top
            }
            List<RaycastResult> sorted = raycastResults.OrderByDescending(r => SortingOrder(r.gameObject.transform)).ToList();
            raycastResults.Clear();
            raycastResults.AddRange(sorted);
        }

        // The sortingOrder of the nearest canvas above the object.
        static int SortingOrder(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas c) return c.sortingOrder;
            return 0;
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
        public GameObject selectedObject
        {
            get => m_EventSystem?.currentSelectedGameObject;
            set => m_EventSystem?.SetSelectedGameObject(value);
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId;
        public InputButton button;
        public Vector2 position, pressPosition;
        public float clickTime;
        public int clickCount;
        public bool eligibleForClick;
        public GameObject pointerEnter, pointerPress, rawPointerPress;
        public RaycastResult pointerCurrentRaycast, pointerPressRaycast;
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();
        public abstract void Process();

        protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
        {
            foreach (RaycastResult r in candidates)
                if (r.gameObject != null) return r;
            return new RaycastResult();
        }
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

        /// <summary>The pointer's data by id; true when it was created now.</summary>
        protected bool GetPointerData(int id, out PointerEventData data, bool create)
        {
            if (m_PointerData.TryGetValue(id, out data) || !create) return false;
            data = new PointerEventData(GetComponent<EventSystem>()) { pointerId = id };
            m_PointerData[id] = data;
            return true;
        }

        // The pointer now hovers what its raycast hit.
        protected virtual void ProcessMove(PointerEventData pointerEvent)
        {
            pointerEvent.pointerEnter = pointerEvent.pointerCurrentRaycast.gameObject;
        }
    }

    // The mouse and keyboard module. The stand-in has no mouse: clicks come from Engine.Click.
    public class StandaloneInputModule : PointerInputModule
    {
        public override void Process() { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } =
            (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, e) => h.OnSubmit(e);

        /// <summary>Sends the event to the target's active, enabled handlers; true when there was one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            foreach (T h in handlers)
            {
                try { functor(h, eventData); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
            return handlers.Count > 0;
        }

        /// <summary>Sends the event to the first object from root upward that handles it, and returns that object.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
            return null;
        }
    }
}
