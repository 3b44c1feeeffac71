// Stand-in for the Unity engine: the UI controls (UnityEngine.UI) and the Canvas. Nothing is drawn:
// graphics keep their color, sprite and text, controls keep their values and raise their events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>A canvas with a higher order is drawn, and hit, above the others (the open dropdown list's is 30000).</summary>
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        /// <summary>Whether EventSystem.RaycastAll can hit it (set false on overlays such as a fade).</summary>
        public bool raycastTarget = true;
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic { public Sprite sprite; }
    public class RawImage : MaskableGraphic { public Texture texture; }
    public class Text : MaskableGraphic { public string text = ""; }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable;

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click runs onClick only on an active, enabled, interactable button.
        void Press()
        {
            if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public float minValue = 0, maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value;

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class InputField : Selectable
    {
        string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        /// <summary>The Text that shows the chosen option.</summary>
        public Text captionText;
        /// <summary>The inactive child that Show copies as the open list, "Dropdown List" (its Scrollbar scrolls the items).</summary>
        public RectTransform template;
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_Value;
        GameObject list;
        const float itemHeight = 20;

        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        protected override void Start() => RefreshShownValue();

        public void RefreshShownValue()
        {
            if (captionText != null && m_Value < options.Count) captionText.text = options[m_Value].text;
        }

        /// <summary>Opens the list: a copy of the template named "Dropdown List" on a canvas above the others,
        /// holding an item per option, "Item 3: March".</summary>
        public void Show()
        {
            if (list != null || template == null || !isActiveAndEnabled || !IsInteractable()) return;
            list = Instantiate(template.gameObject, transform);
            list.name = "Dropdown List";
            list.AddComponent<Canvas>().sortingOrder = 30000;
            for (int i = 0; i < options.Count; i++)
            {
                var item = new GameObject("Item " + i + ": " + options[i].text, typeof(RectTransform));
                item.transform.SetParent(list.transform, false);
                ((RectTransform)item.transform).sizeDelta = new Vector2(template.sizeDelta.x, itemHeight);
                item.AddComponent<Text>().text = options[i].text;
                DropdownItem di = item.AddComponent<DropdownItem>();
                di.dropdown = this;
                di.index = i;
            }
            list.SetActive(true);
            LateUpdate();
        }

        // The open list shows the items that fit in it, from the one its Scrollbar is scrolled to
        // (0 the top of the list, 1 the bottom); the others are hidden, as Unity's viewport masks them.
        void LateUpdate()
        {
            if (list == null) return;
            var box = (RectTransform)list.transform;
            DropdownItem[] items = list.GetComponentsInChildren<DropdownItem>(true);
            int rows = (int)(box.sizeDelta.y / itemHeight);
            Scrollbar bar = list.GetComponentInChildren<Scrollbar>();
            int first = bar == null ? 0 : Mathf.RoundToInt(bar.value * Mathf.Max(0, items.Length - rows));
            float top = box.position.y + box.sizeDelta.y / 2 - itemHeight / 2;
            for (int i = 0; i < items.Length; i++)
            {
                items[i].gameObject.SetActive(i >= first && i < first + rows);
                items[i].transform.position = new Vector3(box.position.x, top - (i - first) * itemHeight, 0);
            }
        }

        public void Hide()
        {
            if (list != null) Destroy(list);
            list = null;
        }

        // A click or a submit opens the list; with the list open it closes it, as a click on
        // Unity's blocker around the list would.
        public virtual void OnPointerClick(PointerEventData eventData) { if (list != null) Hide(); else Show(); }
        public virtual void OnSubmit(BaseEventData eventData) { if (list != null) Hide(); else Show(); }

        // An item of the open list: a press chooses its option and closes the list.
        public class DropdownItem : MonoBehaviour, IPointerClickHandler, ISubmitHandler
        {
            internal Dropdown dropdown;
            internal int index;
            public virtual void OnPointerClick(PointerEventData eventData) => OnSubmit(eventData);
            public virtual void OnSubmit(BaseEventData eventData)
            {
                dropdown.value = index;
                dropdown.Hide();
            }
        }
    }
}
