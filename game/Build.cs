// Helpers for the scene builders: what the Unity editor does when a scene is made by hand.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Sprites cached by name, so every call with the same name returns the same object, across
    /// scenes built in one process, until that object is destroyed.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// Clips cached by name, like the sprites above; the first call for a name fixes the clip's
    /// length.
    /// </summary>
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>A named blank sprite: the placeholder for the game's art.</summary>
    public static Sprite Sprite(string name)
    {
        // The `!s` test uses Unity's overloaded bool, which is false for a destroyed object, so a
        // sprite destroyed with an earlier scene is made afresh instead of handed out dead.
        if (!sprites.TryGetValue(name, out Sprite s) || !s) sprites[name] = s = new Sprite(name);
        return s;
    }

    /// <summary>A named silent clip: the placeholder for the game's sound.</summary>
    public static AudioClip Clip(string name, float length = 1)
    {
        // A later call for the same name returns the cached clip and ignores its length argument,
        // so Clip("x", 5) after Clip("x", 1) still gives the 1-second clip.
        if (!clips.TryGetValue(name, out AudioClip c) || !c) clips[name] = c = new AudioClip(name, length);
        return c;
    }

    /// <summary>
    /// Parenting happens before positioning, so a given position is always world space.
    /// Deactivation comes last, after the object is placed in the hierarchy.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, Vector3? position = null, bool active = true)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the object keeps its zero local transform under the
        // parent rather than being moved to keep its world pose.
        if (parent != null) go.transform.SetParent(parent, false);
        if (position is Vector3 p) go.transform.position = p;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Shorthand for a world position given as three numbers; the object is always active.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, float x, float y, float z) => Obj(name, parent, new Vector3(x, y, z));

    /// <summary>
    /// The set callback runs after AddComponent returns. On an active object Unity has already run
    /// the component's Awake by then, so values set here are not seen by Awake.
    /// </summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>A private [SerializeField] value, as the inspector sets it.</summary>
    public static void Inspector(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);

    /// <summary>
    /// The size is the full extent of the box, centred on the object unless a center offset is
    /// given.
    /// </summary>
    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, Vector3? center = null)
    {
        var b = go.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        if (center is Vector3 c) b.center = c;
        return b;
    }

    /// <summary>
    /// With no clip name the source gets no clip. A named clip comes from Clip, so sources that
    /// name the same clip share one AudioClip.
    /// </summary>
    public static AudioSource Audio(GameObject go, string clip = null, float length = 1, bool loop = false, bool playOnAwake = false)
    {
        var a = go.AddComponent<AudioSource>();
        if (clip != null) a.clip = Clip(clip, length);
        a.loop = loop;
        a.playOnAwake = playOnAwake;
        return a;
    }

    // ---- UI: a screen-space canvas, positions in screen pixels ----

    public static GameObject Canvas(string name, Transform parent = null)
    {
        // The canvas is centred at half the screen size and spans the whole screen, so
        // screen-pixel positions of its children line up with its rect.
        GameObject go = Ui(name, parent, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
        // The Canvas is added after Ui has given the object its RectTransform.
        go.AddComponent<Canvas>();
        return go;
    }

    /// <summary>
    /// Creates the object with a RectTransform from the start. x and y are screen pixels in world
    /// space, whatever the parent. w and h become the sizeDelta.
    /// </summary>
    public static GameObject Ui(string name, Transform parent, float x, float y, float w = 100, float h = 30, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Parenting comes before the position is set, so the world position written next is not
        // shifted by the parent's transform.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The defaults 960, 540 are the middle of a 1920 by 1080 screen.
    /// </summary>
    public static GameObject Panel(string name, Transform parent, bool active = true, float x = 960, float y = 540, float w = 800, float h = 600)
    {
        GameObject go = Ui(name, parent, x, y, w, h, active);
        // A black image at half alpha gives every panel its dimmed backdrop.
        go.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "", float x = 960, float y = 540, bool active = true, float alpha = 1)
    {
        // Every text gets the same 600 by 40 box; only its position varies.
        GameObject go = Ui(name, parent, x, y, 600, 40, active);
        Text t = go.AddComponent<Text>();
        t.text = text;
        // The colour is always white. alpha 0 makes a text that exists but is invisible until
        // something raises its alpha.
        t.color = new Color(1, 1, 1, alpha);
        return t;
    }

    // A control's label, stretched over the control as in Unity: a press on it goes to its own control.
    static Text Label(string name, GameObject control, string text)
    {
        // Placing the label at the control's world position and copying its size makes it cover
        // the control exactly.
        Text t = Text(name, control.transform, text, control.transform.position.x, control.transform.position.y);
        ((RectTransform)t.transform).sizeDelta = ((RectTransform)control.transform).sizeDelta;
        return t;
    }

    public static Image Image(string name, Transform parent, string sprite = null, float x = 960, float y = 540, bool active = true, float alpha = 1, float w = 100, float h = 100)
    {
        GameObject go = Ui(name, parent, x, y, w, h, active);
        Image i = go.AddComponent<Image>();
        // With no sprite name the Image has no sprite and draws as a plain rectangle in its
        // colour.
        if (sprite != null) i.sprite = Sprite(sprite);
        i.color = new Color(1, 1, 1, alpha);
        return i;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick, float x = 960, float y = 540, string label = null, bool active = true)
    {
        // Buttons are 160 by 40 pixels.
        GameObject go = Ui(name, parent, x, y, 160, 40, active);
        // The Image is added before the Button as the button's visible surface.
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // A null onClick leaves the event empty, so callers can add their listeners later in a
        // chosen order.
        if (onClick != null) b.onClick.AddListener(onClick);
        // The label child is always named "Text"; the scene builders find it with
        // GetComponentInChildren<Text>.
        if (label != null) Label("Text", go, label);
        return b;
    }

    public static Slider Slider(string name, Transform parent, float x, float y, float min = 0, float max = 1, float value = 1)
    {
        GameObject go = Ui(name, parent, x, y, 200, 20);
        go.AddComponent<Image>();
        Slider s = go.AddComponent<Slider>();
        // min and max are set before value because Slider clamps value to the current range.
        // Setting value first could clip it against the old range.
        s.minValue = min; s.maxValue = max; s.value = value;
        return s;
    }

    public static Scrollbar Scrollbar(string name, Transform parent, float x, float y)
    {
        // A tall, narrow 20 by 200 bar.
        GameObject go = Ui(name, parent, x, y, 20, 200);
        go.AddComponent<Image>();
        return go.AddComponent<Scrollbar>();
    }

    public static Dropdown Dropdown(string name, Transform parent, float x, float y, IEnumerable<string> options)
    {
        GameObject go = Ui(name, parent, x, y, 160, 30);
        go.AddComponent<Image>();
        Dropdown d = go.AddComponent<Dropdown>();
        // Options keep the order of the sequence, so option index i is the i-th string given.
        foreach (string o in options) d.options.Add(new Dropdown.OptionData(o));
        // The caption starts as the first option's text, for example "Month" for the month list,
        // or empty when there are no options.
        Text label = Label("Label", go, d.options.Count > 0 ? d.options[0].text : "");
        d.captionText = label;
        // The template that Unity copies into "Dropdown List" while the list is open.
        GameObject template = Ui("Template", go.transform, x, y - 120, 160, 200, false);
        // The template sits 120 pixels below the dropdown and starts inactive.
        template.AddComponent<Image>();
        d.template = (RectTransform)template.transform;
        // The scrollbar sits 70 pixels right of the template's centre, near its right edge.
        Scrollbar("Scrollbar", template.transform, x + 70, y - 120);
        return d;
    }

    public static InputField InputField(string name, Transform parent, float x, float y, string text = "")
    {
        GameObject go = Ui(name, parent, x, y, 300, 30);
        go.AddComponent<Image>();
        InputField f = go.AddComponent<InputField>();
        f.text = text;
        return f;
    }

    /// <summary>The event system with its two input modules, the controller cursor and the module switcher.</summary>
    public static GameObject EventSystem(Transform canvas)
    {
        // A fresh EventSystem object each time, holding the event system, the standalone module,
        // the cursor controller and the module manager.
        var go = new GameObject("EventSystem");
        EventSystem es = go.AddComponent<EventSystem>();
        go.AddComponent<StandaloneInputModule>();
        CursorController cc = go.AddComponent<CursorController>();
        // The cursor controller starts disabled, and the cursor object below starts inactive.
        cc.enabled = false;
        // The cursor holder is a 20 by 20 image with no sprite, centred on screen and inactive;
        // the visible picture is its child.
        GameObject cursor = Image("CursorObject", canvas, null, Screen.width / 2f, Screen.height / 2f, false, 1, 20, 20).gameObject;
        Image("Cursor", cursor.transform, "cursor", cursor.transform.position.x, cursor.transform.position.y, true, 1, 20, 20); // its pointer picture
        cc.eventSystem = es;
        // The canvas is read from the given transform; if that object has no Canvas, CurrentCanvas
        // is null.
        cc.CurrentCanvas = canvas.GetComponent<Canvas>();
        cc.CursorObject = cursor;
        // The module manager gets the same cursor object as the cursor controller.
        go.AddComponent<InputModuleManager>().ControllerCursor = cursor;
        return go;
    }
}
