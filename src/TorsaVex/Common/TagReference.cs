/*
 * Wraps a tag string in a serializable class with implicit conversions both ways. A field can then
 * be initialized from a string literal and passed wherever a string tag is expected.
 */
using System;
using UnityEngine;

namespace TorsaVex.Common
{
    [Serializable]
    public class TagReference
    {
        [SerializeField] private string m_value;
        public TagReference(string tag) => m_value = tag;
        public string value => m_value;
        public static implicit operator string (TagReference reference) => reference.value;
        public static implicit operator TagReference(string tag) => new TagReference(tag);

    }
}
