// A stand-in for the Unity engine, not Unity itself: a plain player loop, scene objects and the
// few engine types that the scripts call, so that they can run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plays the host's part: steps frames and sets serialized fields as a scene file does.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags k_members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();

        /// <summary>
        /// One frame: the clock, then Start and Update, then coroutines, then due Invokes.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.time += seconds;
            var behaviours = s_objects.ToArray().SelectMany(o => o.m_components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in behaviours)
            {
                if (!behaviour.isRunning) continue;
                if (!behaviour.m_started)
                {
                    behaviour.m_started = true;
                    behaviour.Send("Start");
                }
                behaviour.Send("Update");
            }
            foreach (var behaviour in behaviours)
            {
                foreach (var routine in behaviour.m_routines.ToArray())
                {
                    // Each routine advances one step every frame whatever it yields, unlike Unity,
                    // which waits on yields such as WaitForSeconds.
                    if (!routine.MoveNext()) behaviour.m_routines.Remove(routine);
                }
            }
            foreach (var behaviour in behaviours)
            {
                foreach (var call in behaviour.m_invokes.Where(c => c.Key <= Time.time).ToArray())
                {
                    behaviour.m_invokes.Remove(call);
                    behaviour.Send(call.Value);
                }
            }
        }

        public static void Set(Object target, string field, object value)
        {
            target.GetType().GetField(field, k_members).SetValue(target, value);
        }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Takes only a GameObject and destroys it at once; Unity's Destroy also takes components
        /// and acts after the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            if (gameObject.activeSelf) gameObject.Disable();
            foreach (var component in gameObject.m_components) component.Send("OnDestroy");
            Engine.s_objects.Remove(gameObject);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            // Only constructs the object; Unity's CreateInstance also sends the new object Awake
            // and OnEnable.
            return new T();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.s_objects.Add(this);
        }

        public bool activeSelf => m_active;

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            if (value)
            {
                foreach (var behaviour in m_components.OfType<Behaviour>().ToArray()) behaviour.Wake();
            }
            else Disable();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            m_components.Add(component);
            if (m_active) (component as Behaviour)?.Wake();
            return component;
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included; Unity's overload without arguments leaves out
            // components on inactive objects.
            return m_components.OfType<T>().Concat(transform.m_children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped silently, whereas Unity by default logs an
            // error when no receiver exists.
            foreach (var component in m_components.ToArray()) component.Send(methodName, value);
        }

        /// <summary>
        /// Sends OnDisable to each enabled behaviour and stops its coroutines.
        /// </summary>
        internal void Disable()
        {
            foreach (var behaviour in m_components.OfType<Behaviour>().Where(b => b.enabled).ToArray())
            {
                behaviour.Send("OnDisable");
                (behaviour as MonoBehaviour)?.m_routines.Clear();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        /// <summary>
        /// Calls the named method, private ones too, when this component has it.
        /// </summary>
        internal void Send(string methodName, params object[] args)
        {
            // A message method's return value is dropped, so a Start written as an IEnumerator
            // never runs its body here, while Unity runs it as a coroutine.
            GetType().GetMethod(methodName, Engine.k_members)?.Invoke(this, args);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public void SetParent(Transform parent)
        {
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            // A null parent throws here; Unity's SetParent(null) moves the transform to the scene
            // root.
            parent.m_children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;
        private bool m_awake;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (gameObject.activeSelf) Send(value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool isRunning => m_enabled && gameObject.activeSelf;

        /// <summary>
        /// Awake the first time the object is active, then OnEnable while enabled.
        /// </summary>
        internal void Wake()
        {
            if (!m_awake) Send("Awake");
            m_awake = true;
            if (m_enabled) Send("OnEnable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<IEnumerator> m_routines = new List<IEnumerator>();
        internal readonly List<KeyValuePair<float, string>> m_invokes = new List<KeyValuePair<float, string>>();
        internal bool m_started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) m_routines.Add(routine);
        }

        public void Invoke(string methodName, float time)
        {
            m_invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
        }
    }

    public class Collider : Component
    {
    }

    public class Renderer : Component
    {
        private Dictionary<string, object> m_values = new Dictionary<string, object>();

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.m_values = new Dictionary<string, object>(m_values);
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            m_values = new Dictionary<string, object>(properties.m_values);
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> m_values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) => m_values[name] = value;
        public void SetFloat(string name, float value) => m_values[name] = value;
        public Color GetColor(string name) => m_values.TryGetValue(name, out var value) ? (Color)value : default;
        public float GetFloat(string name) => m_values.TryGetValue(name, out var value) ? (float)value : 0;
        public void Clear() => m_values.Clear();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Vector3
    {
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        /// <summary>
        /// Goes from 0 up to length and back every 2 * length, for negative t too.
        /// </summary>
        public static float PingPong(float t, float length)
        {
            t -= MathF.Floor(t / (length * 2)) * length * 2;
            return length - Math.Abs(t - length);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message, Object context)
        {
            // The context is ignored; Unity links the console entry to that object.
            Console.WriteLine(message);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip is dropped; Unity's attribute keeps it for the inspector to show.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
    }

    public class ColorUsageAttribute : Attribute
    {
        public ColorUsageAttribute(bool showAlpha, bool hdr)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction m_calls;

        public void AddListener(UnityAction call) => m_calls += call;
        public void RemoveListener(UnityAction call) => m_calls -= call;
        public void Invoke() => m_calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> m_calls;

        public void AddListener(UnityAction<T0> call) => m_calls += call;
        public void RemoveListener(UnityAction<T0> call) => m_calls -= call;
        public void Invoke(T0 arg0) => m_calls?.Invoke(arg0);
    }
}
