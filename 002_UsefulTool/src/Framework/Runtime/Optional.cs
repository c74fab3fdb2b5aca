using System;
using UnityEngine;

namespace Framework.Runtime
{
    /// <summary>
    /// Encapsulation of a generic field.
    /// </summary>
    /// <remarks>
    /// It's possible to toggle on/off the field from the inspector when an instance of this class is used as a field of a MonoBehaviour.
    /// </remarks>
    [Serializable]
    public class Optional<T>
    {
        [SerializeField] bool _enabled;
        [SerializeField] T _value;

        public bool isEnabled { get { return _enabled; } }
        public T value
        {
            get { return _value; }
            set { _value = value; }
        }


        /// <summary>
        /// Unity serialisation does not call this constructor; inspector values bypass it.
        /// </summary>
        public Optional(T initialValue, bool alreadyEnabled = true)
        {
            _enabled = alreadyEnabled;
            _value = initialValue;
        }
    }
}
