/*
 * Invokes a UnityEvent each time the object is enabled. It fires at once when m_delay is zero or
 * less, otherwise after m_delay seconds via Invoke.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TorsaVex.Events
{
    public class EventOnEnable : MonoBehaviour
    {
        [SerializeField] private UnityEvent m_response;
        [SerializeField] private float m_delay;

        private void OnEnable()
        {
            if(m_delay <= 0) Activate();
            else Invoke(nameof(Activate), m_delay);
        }

        public void Activate()
        {
            m_response?.Invoke();
        }
    }
}
