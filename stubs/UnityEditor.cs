// A stand-in for the Unity editor, not the editor itself: an inspector that prints the names of
// the fields that it draws, one line each, and hands fields to the property drawers that
// [CustomPropertyDrawer] registers.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
    public class CustomPropertyDrawerAttribute : Attribute
    {
        public readonly Type type;

        public CustomPropertyDrawerAttribute(Type type)
        {
            this.type = type;
        }
    }

    public class PropertyDrawer
    {
        public PropertyAttribute attribute { get; internal set; }

        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
            EditorGUI.PropertyField(position, property, label);
        }

        public virtual float GetPropertyHeight(SerializedProperty property, GUIContent label)
        {
            return EditorGUI.GetPropertyHeight(property, label);
        }
    }

    public class SerializedObject
    {
        internal readonly UnityEngine.Object m_target;

        public SerializedObject(UnityEngine.Object target)
        {
            m_target = target;
        }

        public SerializedProperty FindProperty(string propertyPath)
        {
            // This stub looks up only a top-level field name on the target, while Unity's
            // FindProperty also follows dotted paths into nested fields.
            var field = m_target.GetType().GetField(propertyPath, Engine.k_members);
            return field == null ? null : new SerializedProperty(this, field);
        }
    }

    public class SerializedProperty
    {
        internal readonly FieldInfo m_field;

        internal SerializedProperty(SerializedObject serializedObject, FieldInfo field)
        {
            this.serializedObject = serializedObject;
            m_field = field;
        }

        public SerializedObject serializedObject { get; }
        public string name => m_field.Name;
        public bool boolValue => (bool)m_field.GetValue(serializedObject.m_target);
    }

    public struct Rect
    {
        public float height;
    }

    public class GUIContent
    {
    }

    public static class EditorGUI
    {
        public static int indentLevel { get; set; }

        /// <summary>
        /// Prints the field's name on a line of its own, two spaces per indent level.
        /// </summary>
        public static void PropertyField(Rect position, SerializedProperty property, GUIContent label)
        {
            Console.WriteLine(new string(' ', 2 * indentLevel) + property.name);
        }

        public static float GetPropertyHeight(SerializedProperty property, GUIContent label)
        {
            // This stub gives every property a fixed 18, whatever its type. In Unity the height
            // depends on the property, for example growing for expanded arrays or nested classes.
            return 18;
        }
    }

    public class Editor
    {
        private SerializedObject m_serializedObject;

        public static Editor CreateEditor(UnityEngine.Object target)
        {
            return new Editor { m_serializedObject = new SerializedObject(target) };
        }

        /// <summary>
        /// Draws each serialized field (public, or marked [SerializeField]) in order, through the
        /// drawer registered for one of its PropertyAttributes, else with PropertyField.
        /// </summary>
        public void DrawDefaultInspector()
        {
            var fields = m_serializedObject.m_target.GetType().GetFields(Engine.k_members);
            foreach (var field in fields.Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
            {
                var property = new SerializedProperty(m_serializedObject, field);
                var drawer = field.GetCustomAttributes<PropertyAttribute>().Select(FindDrawer).FirstOrDefault(d => d != null) ?? new PropertyDrawer();
                var label = new GUIContent();
                drawer.OnGUI(new Rect { height = drawer.GetPropertyHeight(property, label) }, property, label);
            }
        }

        private static PropertyDrawer FindDrawer(PropertyAttribute attribute)
        {
            var drawerType = attribute.GetType().Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<CustomPropertyDrawerAttribute>()?.type == attribute.GetType());
            if (drawerType == null) return null;
            var drawer = (PropertyDrawer)Activator.CreateInstance(drawerType);
            drawer.attribute = attribute;
            return drawer;
        }
    }
}
