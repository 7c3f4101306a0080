/*
 * A PropertyAttribute holding the name of a bool field, the value it is compared against and an
 * indent flag. PulseColor and SetMaterialPropertyBlock use it to tie fields to a toggle.
 */
using UnityEngine;

namespace FENVOTRO.Utilities
{
    public class ShowIfAttribute : PropertyAttribute
    {
        public string boolProperty;
        public bool value;
        public bool indent;

        public ShowIfAttribute(string boolProperty, bool value, bool indent = true)
        {
            this.boolProperty = boolProperty;
            this.value = value;
            this.indent = indent;
        }
    }

}
