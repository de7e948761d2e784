// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events, UnityEngine.EventSystems)
// and scene loading (UnityEngine.SceneManagement): the controls hold their state and raise their
// events as Unity's do; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// A copy whose listeners on objects of a cloned tree call the clones.
        /// </summary>
        internal UnityEventBase CloneRemapped(Func<object, object> remap)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(d =>
            {
                object target = remap(d.Target);
                return target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method);
            }).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
                a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in listeners.ToArray())
                a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// A plain field that no code here assigns, so it stays null until set by hand; Unity sets
        /// it when an EventSystem is enabled.
        /// </summary>
        public static EventSystem current;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public int pointerId;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag((PointerEventData)d);

        /// <summary>
        /// Calls the function on every active, enabled component of the object that handles T;
        /// true when there was one.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy)
                return false;
            bool handled = false;
            foreach (Component c in target.GetComponents<Component>())
            {
                if (c is T handler && (!(c is Behaviour b) || b.enabled))
                {
                    functor(handler, eventData);
                    handled = true;
                }
            }
            return handled;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;

        /// <summary>
        /// Half an em for a narrow character, a whole em for a wide one.
        /// </summary>
        public float preferredWidth
        {
            // The font is not consulted, unlike Unity, which measures the glyphs of the set font
            // and style.
            get { return (text ?? "").Sum(c => c > 127 ? fontSize : fontSize / 2f); }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// The event data is ignored here, so any pointer button clicks, and there is no
        /// interactable flag; Unity's Button acts only on the left button and only while
        /// interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled)
                onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        ToggleGroup m_Group;
        bool m_IsOn;

        /// <summary>
        /// Write-only in this stub, unlike Unity, where group can also be read.
        /// </summary>
        public ToggleGroup group
        {
            set
            {
                if (m_Group != null)
                    m_Group.toggles.Remove(this);
                m_Group = value;
                if (m_Group != null && isActiveAndEnabled)
                    Register();
            }
        }

        void OnEnable() { if (m_Group != null) Register(); }

        void OnDisable() { if (m_Group != null) m_Group.toggles.Remove(this); }

        void Register()
        {
            if (!m_Group.toggles.Contains(this))
                m_Group.toggles.Add(this);
            if (m_IsOn)
                m_Group.NotifyToggleOn(this);
        }

        /// <summary>
        /// No onValueChanged event is raised here, and every group acts as Unity's does with
        /// allowSwitchOff false, since this ToggleGroup has no such setting.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                // In a group that may not be left empty, the one toggle on stays on.
                if (!value && m_Group != null && m_Group.toggles.Contains(this)
                    && !m_Group.toggles.Any(t => t != this && t.m_IsOn))
                    return;
                m_IsOn = value;
                if (value && m_Group != null && m_Group.toggles.Contains(this))
                    m_Group.NotifyToggleOn(this);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled)
                isOn = !isOn;
        }

        internal void ForceOff()
        {
            m_IsOn = false;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [NonSerialized] internal List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (Toggle t in toggles.ToArray())
                if (t != on)
                    t.ForceOff();
        }

        public void SetAllTogglesOff()
        {
            foreach (Toggle t in toggles.ToArray())
                t.ForceOff();
        }
    }

    public class Slider : Selectable
    {
        public float maxValue = 1f;
        float m_Value;

        public float value
        {
            get { return m_Value; }
            // Clamped to 0 through maxValue, with no minValue and no onValueChanged, unlike Unity,
            // which clamps to minValue through maxValue and raises its event on a change.
            set { m_Value = Mathf.Clamp(value, 0, maxValue); }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public int characterLimit;
        string m_Text = "";

        /// <summary>
        /// Setting the text cuts it at characterLimit and raises onValueChanged when it changes.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit)
                    v = v.Substring(0, characterLimit);
                if (v == m_Text)
                    return;
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        /// <summary>
        /// A plain field: setting it moves no content here, unlike Unity's property, which scrolls
        /// the content.
        /// </summary>
        public float verticalNormalizedPosition = 1f;
    }

    public class HorizontalLayoutGroup : UIBehaviour
    {
        public float spacing;
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_active = "";
        static string s_pending;

        /// <summary>
        /// The start registers how each scene is built.
        /// </summary>
        public static void Register(string name, Action build) { s_scenes[name] = build; }

        /// <summary>
        /// As in Unity, the load happens at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // An unregistered name throws here; Unity instead logs an error for a scene missing
            // from the build settings.
            if (!s_scenes.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            s_pending = sceneName;
        }

        public static Scene GetActiveScene() { return new Scene { name = s_active }; }

        /// <summary>
        /// Runs a pending load: objects not kept by DontDestroyOnLoad go, the new scene's come.
        /// </summary>
        internal static void LoadPending()
        {
            if (s_pending == null)
                return;
            string name = s_pending;
            s_pending = null;
            EngineLoop.UnloadScene();
            s_active = name;
            Time.LevelLoaded();
            EngineLoop.BeginLoad();
            try { s_scenes[name](); }
            finally { EngineLoop.EndLoad(); }
        }

        internal static void Reset()
        {
            s_scenes.Clear();
            s_active = "";
            s_pending = null;
        }
    }
}
