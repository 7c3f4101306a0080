/*
 * Hides a field marked with ShowIfAttribute unless the bool field it names holds the attribute's
 * value: IsShown decides both for OnGUI, which then draws nothing, and for GetPropertyHeight,
 * which then reports 0 so no blank row is left.
 */
using UnityEngine;
using UnityEditor;

namespace FENVOTRO.Utilities
{
    /// <summary>
    /// Draws a [ShowIf] field only while the named bool field equals the attribute's value.
    /// </summary>
    [CustomPropertyDrawer(typeof(ShowIfAttribute))]
    public class ShowIfDrawer : PropertyDrawer
    {
        public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
            var showIf = (ShowIfAttribute)attribute;
            if (IsShown(property) == false) return;

            // The indent is raised only for this field and restored after, so later fields keep
            // their level.
            if (showIf.indent) EditorGUI.indentLevel++;
            EditorGUI.PropertyField(position, property, label);
            if (showIf.indent) EditorGUI.indentLevel--;
        }

        public override float GetPropertyHeight(SerializedProperty property, GUIContent label)
        {
            return IsShown(property) ? EditorGUI.GetPropertyHeight(property, label) : 0;
        }

        private bool IsShown(SerializedProperty property)
        {
            var showIf = (ShowIfAttribute)attribute;
            return property.serializedObject.FindProperty(showIf.boolProperty).boolValue == showIf.value;
        }
    }
}
