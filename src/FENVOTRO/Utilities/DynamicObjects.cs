/*
 * Declares serializable UnityEvent subclasses carrying a bool, float, Vector3, Color or
 * GameObject. The non-generic subclasses give Unity's serializer a concrete type, so these events
 * can be wired in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FENVOTRO.Utilities
{
    [System.Serializable] public class DynamicBool : UnityEvent<bool> { }
    [System.Serializable] public class DynamicFloatEvent : UnityEvent<float> { }
    [System.Serializable] public class DynamicVectorEvent : UnityEvent<UnityEngine.Vector3> { }
    [System.Serializable] public class DynamicColorEvent : UnityEvent<UnityEngine.Color> { }
    [System.Serializable] public class DynamicGameObjectEvent : UnityEvent<GameObject> { }
}
